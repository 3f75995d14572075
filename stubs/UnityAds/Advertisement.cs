// Stand-in for Unity Ads (UnityEngine.Advertisements): a rewarded ad that is always ready and reports
// Finished through ShowOptions.resultCallback on the next frame. Tests can set Ready and the next result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>What IsReady answers; Show while not ready reports Failed.</summary>
		public static bool Ready = true;
		/// <summary>Result of the next Show; goes back to Finished once used.</summary>
		public static ShowResult NextResult = ShowResult.Finished;

		public static bool IsReady(string placementId)
		{
			return Ready;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = Ready ? NextResult : ShowResult.Failed;
			NextResult = ShowResult.Finished;
			Debug.Log("UnityAds: " + placementId + " " + result);
			if (options != null && options.resultCallback != null)
				Engine.NextFrame(() => options.resultCallback(result));
		}
	}
}

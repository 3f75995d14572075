// Stand-in for the Vungle SDK's static API: an ad is always available, and playAd raises
// onAdStartedEvent then onAdFinishedEvent with a completed view on the next frame (init: adPlayableEvent
// too). Tests can turn either off.
using System;
using UnityEngine;

public static class Vungle
{
	public static event Action onAdStartedEvent;
	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
	public static event Action<bool> adPlayableEvent;

	/// <summary>What isAdvertAvailable answers; playAd does nothing while false.</summary>
	public static bool AdAvailable = true;
	/// <summary>Whether the views played count as completed.</summary>
	public static bool CompletedView = true;

	public static void init(string androidAppId, string iosAppId, string windowsAppId)
	{
		Engine.NextFrame(() => {
			if (adPlayableEvent != null)
				adPlayableEvent(AdAvailable);
		});
	}

	public static bool isAdvertAvailable()
	{
		return AdAvailable;
	}

	public static void playAd(bool incentivized, string user, int orientation)
	{
		if (!AdAvailable)
		{
			Debug.Log("Vungle: no ad available");
			return;
		}
		Engine.NextFrame(() => {
			if (onAdStartedEvent != null)
				onAdStartedEvent();
			AdFinishedEventArgs args = new AdFinishedEventArgs();
			args.IsCompletedView = CompletedView;
			args.TotalDuration = 30;
			args.TimeWatched = CompletedView ? 30 : 5;
			if (onAdFinishedEvent != null)
				onAdFinishedEvent(args);
		});
	}
}

public class AdFinishedEventArgs
{
	public bool IsCompletedView;
	public double TimeWatched;
	public double TotalDuration;
}

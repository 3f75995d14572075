// Stand-in for Firebase Analytics: each event and the user id are written to the log.
using UnityEngine;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void SetUserId(string userId)
		{
			Debug.Log("Analytics: user id " + userId);
		}

		public static void LogEvent(string name)
		{
			LogEvent(name, null, null);
		}

		public static void LogEvent(string name, string parameterName, string parameterValue)
		{
			Debug.Log(parameterName == null ? "Analytics: " + name : "Analytics: " + name + " " + parameterName + "=" + parameterValue);
		}
	}
}

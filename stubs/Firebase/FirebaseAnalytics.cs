// Stand-in for Firebase Analytics: each event is written to the log and kept in FirebaseAnalytics.Events;
// the user id set last is kept in FirebaseAnalytics.UserId.
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
	public class AnalyticsEvent
	{
		public string Name;
		public string ParameterName;
		public string ParameterValue;
	}

	public static class FirebaseAnalytics
	{
		public static readonly List<AnalyticsEvent> Events = new List<AnalyticsEvent>();
		public static string UserId;

		public static void SetUserId(string userId)
		{
			UserId = userId;
			Debug.Log("Analytics: user id " + userId);
		}

		public static void LogEvent(string name)
		{
			LogEvent(name, null, null);
		}

		public static void LogEvent(string name, string parameterName, string parameterValue)
		{
			AnalyticsEvent e = new AnalyticsEvent();
			e.Name = name;
			e.ParameterName = parameterName;
			e.ParameterValue = parameterValue;
			Events.Add(e);
			Debug.Log(parameterName == null ? "Analytics: " + name : "Analytics: " + name + " " + parameterName + "=" + parameterValue);
		}
	}
}

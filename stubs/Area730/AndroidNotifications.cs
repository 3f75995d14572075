// Stand-in for the Area730 Android local notifications plugin: scheduled notifications are kept in
// AndroidNotifications.Scheduled (by id, with id, title, body and delay) and clear removes them.
using System.Collections.Generic;
using UnityEngine;

namespace Area730.Notifications
{
	public class Notification
	{
		public int Id;
		public string Title;
		public string Body;
		/// <summary>Delay before it shows, in milliseconds.</summary>
		public long Delay;

		internal Notification Copy()
		{
			return (Notification)MemberwiseClone();
		}
	}

	public class NotificationBuilder
	{
		readonly Notification m_N = new Notification();

		public NotificationBuilder(int id, string title, string body)
		{
			m_N.Id = id;
			m_N.Title = title;
			m_N.Body = body;
		}

		public NotificationBuilder setTicker(string ticker)
		{
			return this;
		}

		public NotificationBuilder setDefaults(int defaults)
		{
			return this;
		}

		public NotificationBuilder setAlertOnlyOnce(bool alertOnlyOnce)
		{
			return this;
		}

		public NotificationBuilder setDelay(long delayMs)
		{
			m_N.Delay = delayMs;
			return this;
		}

		public NotificationBuilder setRepeating(bool repeating)
		{
			return this;
		}

		public NotificationBuilder setAutoCancel(bool autoCancel)
		{
			return this;
		}

		public NotificationBuilder setGroup(string group)
		{
			return this;
		}

		public NotificationBuilder setLargeIcon(string icon)
		{
			return this;
		}

		public NotificationBuilder setSmallIcon(string icon)
		{
			return this;
		}

		public NotificationBuilder setSound(string sound)
		{
			return this;
		}

		/// <summary>A copy of the values set so far.</summary>
		public Notification build()
		{
			return m_N.Copy();
		}
	}

	public static class AndroidNotifications
	{
		/// <summary>The pending notifications by id; scheduling an id again replaces it.</summary>
		public static readonly Dictionary<int, Notification> Scheduled = new Dictionary<int, Notification>();

		public static void scheduleNotification(Notification notification)
		{
			Scheduled[notification.Id] = notification;
			Debug.Log("Notification " + notification.Id + " \"" + notification.Title + "\" in " + notification.Delay + " ms");
		}

		public static void clear(int id)
		{
			Scheduled.Remove(id);
		}
	}
}

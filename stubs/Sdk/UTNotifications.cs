// Stand-in for UTNotifications (the device's local notifications): keeps and prints what is
// scheduled; nothing here delivers a notification.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UTNotifications
{
	public class ScheduledNotification
	{
		public int id;
		public string title;
		public string text;
		public DateTime time;
		/// <summary>Seconds from scheduling to the first showing.</summary>
		public int seconds;
		/// <summary>Seconds between showings, or 0 if it shows once.</summary>
		public int repeatSeconds;
		public IDictionary<string, string> userData;
		public string profile;
	}

	public class ReceivedNotification
	{
		public int id;
		public string title;
		public string text;
	}

	public class Manager
	{
		static Manager instance;
		readonly List<ScheduledNotification> scheduled = new List<ScheduledNotification>();
		int badge;

		public static Manager Instance
		{
			get { return instance ?? (instance = new Manager()); }
		}

		public IList<ScheduledNotification> Scheduled
		{
			get { return scheduled.AsReadOnly(); }
		}

		// Nothing here raises them, since nothing is delivered.
#pragma warning disable CS0067
		public event Action<IList<ReceivedNotification>> OnNotificationsReceived;
		public event Action<ReceivedNotification> OnNotificationClicked;
#pragma warning restore CS0067

		/// <summary>
		/// All three arguments are ignored and it always answers true, whereas the plugin reports
		/// whether it could start.
		/// </summary>
		public bool Initialize(bool handleReceived, int startId, bool incrementalId)
		{
			return true;
		}

		public void ScheduleNotification(int secondsFromNow, string title, string text, int id, IDictionary<string, string> userData, string profile)
		{
			Add(DateTime.Now.AddSeconds(secondsFromNow), secondsFromNow, 0, title, text, id, userData, profile);
		}

		public void ScheduleNotification(DateTime time, string title, string text, int id, IDictionary<string, string> userData, string profile)
		{
			Add(time, (int)Math.Round((time - DateTime.Now).TotalSeconds), 0, title, text, id, userData, profile);
		}

		public void ScheduleNotificationRepeating(int firstSecondsFromNow, int intervalSeconds, string title, string text, int id, IDictionary<string, string> userData, string profile)
		{
			Add(DateTime.Now.AddSeconds(firstSecondsFromNow), firstSecondsFromNow, intervalSeconds, title, text, id, userData, profile);
		}

		/// <summary>
		/// A notification replaces the one scheduled before with the same id.
		/// </summary>
		void Add(DateTime time, int seconds, int repeatSeconds, string title, string text, int id, IDictionary<string, string> userData, string profile)
		{
			CancelNotification(id);
			scheduled.Add(new ScheduledNotification { id = id, title = title, text = text, time = time, seconds = seconds, repeatSeconds = repeatSeconds, userData = userData, profile = profile });
			Debug.Log("UTNotifications: #" + id + " \"" + title + "\" \"" + text + "\" in " + seconds + "s" + (repeatSeconds > 0 ? " every " + repeatSeconds + "s" : "") + " profile " + profile);
		}

		public void CancelNotification(int id)
		{
			scheduled.RemoveAll(n => n.id == id);
		}

		public void CancelAllNotifications()
		{
			scheduled.Clear();
		}

		/// <summary>
		/// The badge is only kept for GetBadge, whereas the plugin shows the number on the app's
		/// icon.
		/// </summary>
		public void SetBadge(int value)
		{
			badge = value;
		}

		public int GetBadge()
		{
			return badge;
		}
	}
}

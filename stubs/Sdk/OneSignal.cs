// Stand-in for OneSignal (a push notification service): keeps the handlers it is given and
// sends no pushes.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class OneSignal
{
	public static Builder StartInit(string appId)
	{
		return new Builder { appId = appId };
	}

	/// <summary>
	/// Only prints, whereas the SDK removes the app's shown notifications from the device.
	/// </summary>
	public static void ClearOneSignalNotifications()
	{
		Debug.Log("OneSignal: notifications cleared");
	}

	public class Builder
	{
		internal string appId;
		internal Action<OSNotificationOpenedResult> opened;
		internal Action<OSNotification> received;

		public Builder HandleNotificationOpened(Action<OSNotificationOpenedResult> handler)
		{
			opened = handler;
			return this;
		}

		public Builder HandleNotificationReceived(Action<OSNotification> handler)
		{
			received = handler;
			return this;
		}

		public void EndInit()
		{
			Debug.Log("OneSignal: started for app " + appId);
		}
	}
}

public class OSNotification
{
	public OSNotificationPayload payload = new OSNotificationPayload();
}

public class OSNotificationPayload
{
	public Dictionary<string, object> additionalData = new Dictionary<string, object>();
	public string body;
}

public class OSNotificationOpenedResult
{
	public OSNotification notification = new OSNotification();
}

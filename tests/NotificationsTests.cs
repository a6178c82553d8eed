/*
 * Checks that BENotifications puts a scheduled local notification into the manager's list while
 * notifications are enabled, and that it leaves new ones out once they are disabled.
 */
using System;
using BE;
using UTNotifications;
using Xunit;

public class NotificationsTests : GameTest
{
	[Fact]
	public void ScheduledNotificationsReachTheDeviceOnlyWhileEnabled()
	{
		BENotifications.ScheduleLocalNotification("Come back", DateTime.Now.AddHours(1), BENotifications.MessageID.DailyReward, BENotifications.NotificationProfiles.Rewards);
		// The expected title is tied to the message ID, not to the text passed in.
		Assert.Contains(Manager.Instance.Scheduled, n => n.id == (int)BENotifications.MessageID.DailyReward && n.title == "Free Daily Bonus!");

		BENotifications.DisableNotifications();
		BENotifications.ScheduleLocalNotification("Free coins", 3600, BENotifications.MessageID.HourlyReward, BENotifications.NotificationProfiles.Rewards);
		Assert.DoesNotContain(Manager.Instance.Scheduled, n => n.id == (int)BENotifications.MessageID.HourlyReward);
	}
}

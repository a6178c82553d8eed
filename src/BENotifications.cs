/*
 * Schedules, cancels and tracks local notifications through the UTNotifications Manager and sets
 * up OneSignal push handling, with every scheduling and cancelling call gated on the enabled flag
 * saved in BESetting. Init or EnableNotifications registers the manager's received and clicked
 * handlers once per run and resets the badge. As a MonoBehaviour, pausing the app schedules a
 * daily repeating reminder and resuming cancels all local notifications. MessageID values double
 * as notification ids, and the conversion helpers map them to and from the strings and ints found
 * in analytics and push payloads, turning anything unrecognised into None.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using UTNotifications;
using Stores;

namespace BE
{
    public sealed class BENotifications : MonoBehaviour
    {

        private static string userID;
        /// <summary>
        /// Static, so one value is shared by all instances for the life of the process;
        /// EnableNotifications sets it and never clears it.
        /// </summary>
        private static bool managerStarted;

        public BENotifications() { }

        public static void enableOneSignal()
        {
            OneSignal.StartInit(BESetting.oneSignalAppIDAndroid).HandleNotificationOpened(HandleNotificationOpened).HandleNotificationReceived(HandleNotificationReceived).EndInit();
            // Runs after OneSignal init has registered the two static handlers defined at the end
            // of this class.
            OneSignal.ClearOneSignalNotifications();
        }

        /// <summary>
        /// The integer values are passed to Manager as notification ids and read back from received
        /// notifications; DailyGoal and Repeating have no case in the conversion helpers, so they
        /// come back as None.
        /// </summary>
        public enum MessageID
        {
            None = 0,
            DailyReward = 1,
            HourlyReward = 2,
            DailyGoal = 3,
            Repeating = 4
        }

        public class NotificationProfiles
        {
            public const string Rewards = "rewards";
            public const string DailyGoal = "dailygoal";
        }

        #region "Local Notifications"

        /// <summary>
        /// The cast truncates the delay, so 90.9 seconds schedules at 90; ids other than
        /// DailyReward and HourlyReward get an empty title from GetMessageIDHeader.
        /// </summary>
        public static void ScheduleLocalNotification(string message, double timeInSeconds,
            MessageID id, string profile)
        {
            if (!IsPushNotificationEnabled())
                return;

            Debug.Log("BENotification scheduled notification with id " + id +
            ", id num: " + (int)id + " with seconds: " + timeInSeconds + " with message: " + message);

            Manager.Instance.ScheduleNotification((int)timeInSeconds, GetMessageIDHeader(id), message,
                    (int)id, null, profile);
        }

        /// <summary>
        /// Same as the delay overload, but fires at an absolute DateTime instead of after a number
        /// of seconds.
        /// </summary>
        public static void ScheduleLocalNotification(string message, DateTime date, 
            MessageID id, string profile)
        {
            if (!IsPushNotificationEnabled())
                return;

            Debug.Log("BENotification scheduled notification with id " + id +
            ", id num: " + (int)id + " with date: " + date.ToString () +
            " with message: " + message);

            Manager.Instance.ScheduleNotification(date, GetMessageIDHeader(id),
                message, (int)id, null, profile);
        }

        public static void SetRepeatingNotification()
        {
            if (!IsPushNotificationEnabled())
                return;

            // 24 * 60 * 60 = 86400 seconds, used as both first delay and interval, so the first
            // reminder comes one day after the pause and then every day.
            int repeatTime = 24 * 60 * 60;

            Manager.Instance.ScheduleNotificationRepeating(repeatTime, repeatTime, "We've missed you!", 
                "Come back to collect free coins & spin some reels!", (int)MessageID.Repeating, null, null);

            Debug.Log("BENotification scheduled repeating notification.");
        }

        /// <summary>
        /// Returns early when notifications are disabled, so anything scheduled before
        /// DisableNotifications is left in place.
        /// </summary>
        public static void ClearAndCancelAllLocalNotifications()
        {
            if (!IsPushNotificationEnabled())
                return;

            Debug.Log("BENotification cancel all notifications");
            Manager.Instance.CancelAllNotifications();
            OneSignal.ClearOneSignalNotifications();
        }

        public static void CancelLocalNotificationsWithID(MessageID id)
        {
            if (!IsPushNotificationEnabled())
                return;

            Debug.Log("BENotification cacnel notif with id " + id);
            Manager.Instance.CancelNotification((int)id);
        }

        /// <summary>
        /// Unity passes true when the app goes to the background and false on return; resuming
        /// cancels every local notification, including reward ones scheduled through
        /// ScheduleLocalNotification, not only the repeating reminder.
        /// </summary>
        void OnApplicationPause(bool isPause)
        {
            if (isPause)
                SetRepeatingNotification();
            else
                ClearAndCancelAllLocalNotifications();
        }


        /// <summary>
        /// Supplies the notification title; only the two reward ids have one.
        /// </summary>
        private static string GetMessageIDHeader(MessageID id)
        {
            switch (id) {
                case MessageID.DailyReward:
                    return "Free Daily Bonus!";
                case MessageID.HourlyReward:
                    return "Free Coins!";
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// MessageIDToString and StringToMessageID round-trip only DailyReward and HourlyReward;
        /// DailyGoal becomes "None" and then MessageID.None.
        /// </summary>
        public static string MessageIDToString(MessageID id)
        {
            switch (id) {
                case MessageID.DailyReward:
                    return "Daily";
                case MessageID.HourlyReward:
                    return "Hourly";
                default:
                    return "None";
            }
        }

        public static MessageID StringToMessageID(string id)
        {
            switch (id)
                {
                case "Daily":
                    return MessageID.DailyReward;
                case "Hourly":
                    return MessageID.HourlyReward;
                default:
                    return MessageID.None;
            }
        }

        /// <summary>
        /// For example, id 4 (Repeating) returns None, so the received and clicked handlers report
        /// the repeating reminder to analytics as None.
        /// </summary>
        public static MessageID IntToMessageID(int id)
        {
            switch (id)
            {
                case (int)MessageID.DailyReward:
                    return MessageID.DailyReward;
                case (int)MessageID.HourlyReward:
                    return MessageID.HourlyReward;
                default:
                    return MessageID.None;
            }
        }

        /// <summary>
        /// Starts the manager only if the saved flag is already true; it never turns notifications
        /// on by itself.
        /// </summary>
        public static void Init()
        {
            Debug.Log("BENotification init");
            if (IsPushNotificationEnabled())
                EnableNotifications();
        }

        /// <summary>
        /// The flag is saved before the once-only guard, so calling this after DisableNotifications
        /// turns the flag back on without registering the handlers again.
        /// </summary>
        public static void EnableNotifications()
        {
            BESetting.pushNotificationEnabled = true;
            BESetting.Save();

            // The manager and its handlers are set up once a run, however often this is called.
            if (managerStarted)
                return;
            managerStarted = true;

            Manager manager = Manager.Instance;

            manager.OnNotificationsReceived += (IList<ReceivedNotification> receivedNotifications) => {
                Debug.Log("badge before: " + Manager.Instance.GetBadge());
                // The badge rises by one per delivered batch, not per notification: a batch of
                // three raises it by one.
                Manager.Instance.SetBadge(Manager.Instance.GetBadge() + 1);

                foreach(ReceivedNotification notification in receivedNotifications) 
                {
                    BEAnalytics.notificationReceived(IntToMessageID(notification.id));

                    Debug.Log("Received notification of type " + MessageIDToString(IntToMessageID(notification.id)));
                }
            };

            manager.OnNotificationClicked += (ReceivedNotification notification) => {
                // Opening any notification resets the badge count to zero.
                Manager.Instance.SetBadge(0);
                Debug.Log("Clicked notification of type " + MessageIDToString(IntToMessageID(notification.id)));

                BEAnalytics.notificationClicked(IntToMessageID(notification.id));
            };

            manager.Initialize(true, 0, false);

            // Clears any badge count left from earlier runs once the manager is ready.
            Manager.Instance.SetBadge(0);
        }

        /// <summary>
        /// Only clears and saves the flag; the handlers stay registered and already scheduled
        /// notifications are not cancelled here.
        /// </summary>
        public static void DisableNotifications()
        {
            BESetting.pushNotificationEnabled = false;
            BESetting.Save();
        }

        public static bool IsPushNotificationEnabled()
        {
            return BESetting.pushNotificationEnabled;
        }

        /// <summary>
        /// Queues the EnablePush dialog the first time only.
        /// </summary>
        public static void RaiseEnableNotificationDialog()
        {
            // The request is recorded before the popup is queued, so the dialog is raised at most
            // once.
            if (BESetting.hasRequestedForPushNotification)
                return;
            BESetting.RequestedPushNotifications();
            BEDisplayManager.instance.DisplayLobbyGenericPopUp(LobbyGenericMsgType.EnablePush);
        }

        /// <summary>
        /// Reads messageID from a nested "data" entry, expected to be a Dictionary&lt;string,
        /// string&gt;, before falling back to a top-level string; the result is only logged.
        /// </summary>
        private static void HandleNotificationReceived(OSNotification notification)
        {
            OSNotificationPayload payload = notification.payload;
            MessageID messageID = MessageID.None;

            if (payload.additionalData.ContainsKey("data"))
            {
                messageID = StringToMessageID(((Dictionary<string, string>)payload.additionalData["data"])["messageID"]);
                Debug.Log("OneSignal: RECEIVED - payload.additionalData[data][messageID]");
            }
            else if (payload.additionalData.ContainsKey("messageID"))
            {
                messageID = StringToMessageID((string)payload.additionalData["messageID"]);
                Debug.Log("OneSignal: RECEIVED - payload.additionalData[messageID]");
            }

            if (messageID == MessageID.DailyReward)
                Debug.Log("OneSignal: Received DAILY BONUS push with message:\n" + payload.body);
            else if (messageID == MessageID.HourlyReward)
                Debug.Log("OneSignal: Received HOURLY BONUS push with message:\n" + payload.body);
        }

        /// <summary>
        /// Uses the same two-place messageID lookup as HandleNotificationReceived, on the opened
        /// notification's payload, and likewise only logs.
        /// </summary>
        private static void HandleNotificationOpened(OSNotificationOpenedResult result)
        {
            OSNotificationPayload payload = result.notification.payload;
            MessageID messageID = MessageID.None;

            if (payload.additionalData.ContainsKey("data"))
            {
                messageID = StringToMessageID(((Dictionary<string, string>)payload.additionalData["data"])["messageID"]);
                Debug.Log("OneSignal: OPENED - payload.additionalData[data][messageID]");
            }
            else if (payload.additionalData.ContainsKey("messageID"))
            {
                messageID = StringToMessageID((string)payload.additionalData["messageID"]);
                Debug.Log("OneSignal: OPENED - payload.additionalData[messageID]");
            }

            if (messageID == MessageID.DailyReward)
                Debug.Log("OneSignal: Opened DAILY BONUS push with message:\n" + payload.body);
            else if (messageID == MessageID.HourlyReward)
                Debug.Log("OneSignal: Opened HOURLY BONUS push with message:\n" + payload.body);
        }

        #endregion
    }
}

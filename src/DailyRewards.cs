using System;
using System.Globalization;
using UnityEngine;

namespace BE
{
	/// <summary>
	/// The daily bonus: queues its dialog when the lobby starts on a day with no claim yet.
	/// The last claim's date is kept in PlayerPrefs under LastClaimKey.
	/// </summary>
	public class DailyRewards : MonoBehaviour
	{
		public static DailyRewards instance;

		public const string LastClaimKey = "DailyBonusLastClaim";

		void Awake()
		{
			instance = this;
		}

		/// <summary>
		/// Start, not Awake: the lobby's Awake resets the display queues after this one wakes.
		/// </summary>
		void Start()
		{
			if (NextClaimDate() <= DateTime.Now)
				BEDisplayManager.instance.DisplayLobbyGenericPopUp(LobbyGenericMsgType.DailyBonus);
		}

		/// <summary>
		/// The day after the last claim; now when none was claimed.
		/// </summary>
		DateTime NextClaimDate()
		{
			string last = PlayerPrefs.GetString(LastClaimKey);
			return last == "" ? DateTime.Now : DateTime.Parse(last, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).Date.AddDays(1);
		}

		public void SetDailyRewardLocalNotification()
		{
			BENotifications.ScheduleLocalNotification("Your daily bonus is waiting!", NextClaimDate(),
				BENotifications.MessageID.DailyReward, BENotifications.NotificationProfiles.Rewards);
		}
	}
}

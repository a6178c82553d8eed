using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	/// <summary>
	/// Free coins every hour. The time they are next ready is kept in PlayerPrefs under NextKey;
	/// they are ready at once on the first run.
	/// </summary>
	public class TimedRewards : MonoBehaviour
	{
		public static TimedRewards instance;

		public const string NextKey = "HourlyBonusNext";

		public int hourlyBonus = 250;
		public Button ClaimButton;
		public Text TimerText;

		void Awake()
		{
			instance = this;
		}

		void Update()
		{
			ForceUpdate();
		}

		/// <summary>
		/// Time left until the coins are ready, never below zero.
		/// </summary>
		TimeSpan TimeLeft()
		{
			return BEDailyGoal.TimeLeft(PlayerPrefs.GetString(NextKey));
		}

		/// <summary>
		/// Shows the time left or that the coins are ready; the spinning coins show while they are
		/// ready and no dialog is open.
		/// </summary>
		public void ForceUpdate()
		{
			TimeSpan left = TimeLeft();
			bool ready = left == TimeSpan.Zero;
			TimerText.text = ready ? "Free coins!" : string.Format("{0:D2}:{1:D2}", (int)left.TotalMinutes, left.Seconds);
			SceneLobby.instance.SpinningCoins.SetActive(ready && !BEDisplayManager.instance.IsDisplaying());
		}

		/// <summary>
		/// Pays the coins when ready, and the next are an hour later; before that, nothing.
		/// </summary>
		public void OnClaim()
		{
			if (TimeLeft() > TimeSpan.Zero)
				return;
			PlayerPrefs.SetString(NextKey, DateTime.Now.AddHours(1).ToString("o", CultureInfo.InvariantCulture));
			BEAudioManager.SoundPlay(LobbySoundsFX.CollectCoins);
			BEAnimatedTrail.instance.PlayCoinsTrailAnim(hourlyBonus, ClaimButton.gameObject);
			BEAnalytics.hourlyBonus(hourlyBonus);
			ForceUpdate();
		}

		public void SetHourlyRewardLocalNotification()
		{
			BENotifications.ScheduleLocalNotification("Your free coins are ready!", DateTime.Now + TimeLeft(),
				BENotifications.MessageID.HourlyReward, BENotifications.NotificationProfiles.Rewards);
		}
	}
}

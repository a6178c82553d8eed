using System;
using System.Globalization;

namespace BE
{
	/// <summary>
	/// The daily goal kept in BESetting's DG_ fields: spins on one machine before a deadline.
	/// DG_Deadline holds a round-trip date string.
	/// </summary>
	public static class BEDailyGoal
	{
		/// <summary>
		/// Counts spins toward an active spin goal on its machine before its deadline; true once,
		/// when they reach the goal.
		/// </summary>
		public static bool UpdateSpins(int spins)
		{
			if (BESetting.DG_Status != (int)DailyGoalStatus.Active || BESetting.DG_Type != (int)DailyGoalTypes.Spin
			    || BESetting.GetCurrentMachineNumber() != BESetting.DG_World || CalculateTimer() == TimeSpan.Zero)
				return false;

			BESetting.DG_Progress += spins;
			bool completed = BESetting.DG_Progress >= BESetting.DG_Goal;
			if (completed)
			{
				BESetting.DG_Status = (int)DailyGoalStatus.Completed_Not_Redeemed;
				BEAnalytics.DGSpinsCompleted();
			}
			BESetting.Save();
			return completed;
		}

		/// <summary>
		/// Run each time the lobby starts: pays a completed goal's reward once, then, with no goal
		/// or its deadline passed, sets a new one and queues its dialog.
		/// </summary>
		public static void CheckInLobby()
		{
			if (BESetting.DG_Status == (int)DailyGoalStatus.Completed_Not_Redeemed)
			{
				BESetting.ChangeGoldDeltaSaveUpdate(BESetting.DG_Reward);
				BEAnalytics.dailyGoalBonus(BESetting.DG_Reward);
				BESetting.DG_Status = (int)DailyGoalStatus.Completed_And_Redeemed;
				BESetting.Save();
			}
			if (CalculateTimer() > TimeSpan.Zero)
				return;

			int machines = BESetting.isAllWorldsUnlocked ? BESetting.NumberOfMachines : BEExperienceManager.GetUnlockedMachines(BESetting.Experience);
			BESetting.DG_Type = (int)DailyGoalTypes.Spin;
			BESetting.DG_World = UnityEngine.Random.Range(1, machines + 1);
			// 20 to 50 spins, 50 coins a spin.
			BESetting.DG_Goal = UnityEngine.Random.Range(2, 6) * 10;
			BESetting.DG_Reward = BESetting.DG_Goal * 50;
			BESetting.DG_Progress = 0;
			BESetting.DG_Deadline = DateTime.Now.AddHours(24).ToString("o", CultureInfo.InvariantCulture);
			BESetting.DG_Status = (int)DailyGoalStatus.Active;
			BESetting.Save();
			BEDisplayManager.instance.DisplayLobbyGenericPopUp(LobbyGenericMsgType.DailyGoal);
		}

		/// <summary>
		/// The time left to the deadline, never below zero; zero when there is no goal.
		/// </summary>
		public static TimeSpan CalculateTimer()
		{
			return TimeLeft(BESetting.DG_Deadline);
		}

		/// <summary>
		/// The time left to a saved round-trip date, never below zero; zero when none is saved.
		/// TimedRewards keeps its next hourly reward the same way.
		/// </summary>
		public static TimeSpan TimeLeft(string date)
		{
			if (string.IsNullOrEmpty(date))
				return TimeSpan.Zero;
			TimeSpan left = DateTime.Parse(date, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind) - DateTime.Now;
			return left > TimeSpan.Zero ? left : TimeSpan.Zero;
		}
	}
}

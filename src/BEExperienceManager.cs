using System;
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	/// <summary>
	/// The levels: static rules over the level table, and the experience bar component that
	/// shows the player's level and progress.
	/// </summary>
	public class BEExperienceManager : MonoBehaviour
	{
		public Text LevelText;
		public Text ProgressText;

		/// <summary>
		/// One row a level, in order: level, total xp needed, level-up bonus, max bet per line,
		/// daily bonus, machine unlocked (0 for none). Each max bet is a step of BetsPerLine.
		/// </summary>
		static ExperienceTableData[] Levels =
		{
			new ExperienceTableData(1, 0, 0, 5, 500, 1),
			new ExperienceTableData(2, 500, 1000, 5, 600, 0),
			new ExperienceTableData(3, 1500, 1500, 10, 700, 0),
			new ExperienceTableData(4, 3000, 2000, 10, 800, 2),
			new ExperienceTableData(5, 5000, 2500, 20, 900, 0),
			new ExperienceTableData(6, 8000, 3000, 20, 1000, 0),
			new ExperienceTableData(7, 12000, 4000, 50, 1100, 0),
			new ExperienceTableData(8, 17000, 5000, 50, 1200, 3),
			new ExperienceTableData(9, 23000, 6000, 50, 1300, 0),
			new ExperienceTableData(10, 30000, 7500, 100, 1500, 0),
			new ExperienceTableData(11, 40000, 9000, 100, 1700, 0),
			new ExperienceTableData(12, 52000, 10000, 100, 2000, 4),
			new ExperienceTableData(13, 66000, 12000, 200, 2200, 0),
			new ExperienceTableData(14, 82000, 14000, 200, 2400, 0),
			new ExperienceTableData(15, 100000, 16000, 200, 2600, 0),
			new ExperienceTableData(16, 125000, 18000, 500, 2800, 0),
			new ExperienceTableData(17, 155000, 20000, 500, 3000, 0),
			new ExperienceTableData(18, 190000, 25000, 500, 3500, 0),
			new ExperienceTableData(19, 230000, 30000, 1000, 4000, 0),
			new ExperienceTableData(20, 280000, 40000, 1000, 5000, 0),
		};

		/// <summary>
		/// The bets per line a slot offers, indexed by SlotGame.BetSet.
		/// </summary>
		public static int[] BetsPerLine = { 1, 2, 5, 10, 20, 50, 100, 200, 500, 1000 };

		/// <summary>
		/// The FB connect bonus is this many daily bonuses of the player's level.
		/// </summary>
		const int FBConnectDailyBonuses = 10;

		/// <summary>
		/// The row of the highest level whose xp is reached; level 1 below 0 xp.
		/// </summary>
		static ExperienceTableData Row(long xp)
		{
			int i = 0;
			while (i + 1 < Levels.Length && Levels[i + 1].GetXpNeeded() <= xp)
				i++;
			return Levels[i];
		}

		public static int GetLevelForExperience(long xp)
		{
			return Row(xp).GetLevelNumber();
		}

		public static int GetLevelUpBonus(long xp)
		{
			return Row(xp).GetLevelUpBonus();
		}

		public static int GetMaxBetPerLineByXP(long xp)
		{
			return Row(xp).GetMaxBetPerLine();
		}

		/// <summary>
		/// The highest index of BetsPerLine whose bet is not above the level's max bet.
		/// </summary>
		public static int GetMaxBetIndexPerLine(long xp)
		{
			int max = GetMaxBetPerLineByXP(xp);
			int index = 0;
			while (index + 1 < BetsPerLine.Length && BetsPerLine[index + 1] <= max)
				index++;
			return index;
		}

		public static int GetDailyBonus(long xp)
		{
			return Row(xp).GetDailyBonus();
		}

		public static int GetFBConnectBonus(long xp)
		{
			return FBConnectDailyBonuses * GetDailyBonus(xp);
		}

		public static bool HasLevelChanged(long oldXp, long newXp)
		{
			return GetLevelForExperience(oldXp) != GetLevelForExperience(newXp);
		}

		/// <summary>
		/// How many machines the player's level has unlocked, 1 to 4.
		/// </summary>
		public static int GetUnlockedMachines(long xp)
		{
			int level = GetLevelForExperience(xp);
			int machines = 0;
			foreach (ExperienceTableData row in Levels)
				if (row.GetLevelNumber() <= level)
					machines = Math.Max(machines, row.GetUnlockMachineID());
			return machines;
		}

		public static int GetRequiredLevelForMachine(int machine)
		{
			foreach (ExperienceTableData row in Levels)
				if (row.GetUnlockMachineID() == machine)
					return row.GetLevelNumber();
			throw new ArgumentOutOfRangeException("machine", machine, "no level unlocks it");
		}

		/// <summary>
		/// True when a level above oldLevel, up to newLevel, unlocks a machine.
		/// </summary>
		public static bool HasMachineUnlockedByLevel(int oldLevel, int newLevel)
		{
			foreach (ExperienceTableData row in Levels)
				if (row.GetLevelNumber() > oldLevel && row.GetLevelNumber() <= newLevel && row.GetUnlockMachineID() != 0)
					return true;
			return false;
		}

		/// <summary>
		/// Shows the level and the percent of the way to the next one; "Max" at the last level.
		/// </summary>
		public void UpdateExperienceBar(long xp)
		{
			ExperienceTableData row = Row(xp);
			int level = row.GetLevelNumber();
			LevelText.text = level.ToString();
			if (level == Levels.Length)
			{
				ProgressText.text = "Max";
				return;
			}
			long from = row.GetXpNeeded();
			long to = Levels[level].GetXpNeeded();
			ProgressText.text = ((xp - from) * 100 / (to - from)) + "%";
		}
	}
}

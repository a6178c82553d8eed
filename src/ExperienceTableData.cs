/*
 * Holds one level's row of the experience table: the XP threshold and the rewards and limits tied
 * to that level. The constructor stores each argument as given with no checks, and the getters
 * only return them, so a row never changes after it is built.
 */
namespace BE {
	public class ExperienceTableData
	{
		private int _levelNumber;
		private long _xpNeeded;
		private int _levelUpBonus;
		private int _maxBetPerLine;
		private int _dailyBonus;
		private int _unlockMachineID;

		public ExperienceTableData(int levelNumber, long xpNeeded, int levelUpBonus, int maxBetPerLine, int dailyBonus, int unlockMachineID)
		{
			_levelNumber = levelNumber;
			_xpNeeded = xpNeeded;
			_levelUpBonus = levelUpBonus;
			_maxBetPerLine = maxBetPerLine;
			_dailyBonus = dailyBonus;
			_unlockMachineID = unlockMachineID;
		}

		public int GetLevelNumber()
		{
			return _levelNumber;
		}

		public long GetXpNeeded()
		{
			return _xpNeeded;
		}

		public int GetLevelUpBonus()
		{
			return _levelUpBonus;
		}

		public int GetMaxBetPerLine()
		{
			return _maxBetPerLine;
		}

		public int GetDailyBonus()
		{
			return _dailyBonus;
		}

		public int GetUnlockMachineID()
		{
			return _unlockMachineID;
		}
	}
}

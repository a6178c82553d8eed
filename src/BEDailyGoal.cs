namespace BE
{
	public static class BEDailyGoal
	{
		public static bool UpdateSpins(int spins)
		{
			throw new System.NotImplementedException("issue 8, Lobby rewards");
		}

		public static System.TimeSpan CalculateTimer()
		{
			throw new System.NotImplementedException("issue 8, Lobby rewards");
		}
	}
}

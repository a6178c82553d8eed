/*
 * Consecutive integer indices for lobby sound effects, counting up from zero.
 */
namespace BE
{
	public static class LobbySoundsFX
	{
		public static int ShortClick = 0;

		/// <summary>
		/// Each value is one more than the previous, so ButtonClick is 1 and Coin is 4.
		/// </summary>
		public static int ButtonClick = ShortClick + 1;
		public static int DailyReward = ButtonClick + 1;
		public static int CollectCoins = DailyReward + 1;
		public static int Coin = CollectCoins + 1;
	}
}

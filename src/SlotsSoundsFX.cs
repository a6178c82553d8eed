/*
 * Consecutive integer indices for slot machine sound effects, from ShortClick at 0 to Wow at 25,
 * plus a group of voice clips.
 */
namespace BE
{
	public static class SlotsSoundsFX
	{
		public static int ShortClick = 0;

		/// <summary>
		/// Each field is the previous plus one, so inserting a field shifts the index of every
		/// field after it.
		/// </summary>
		public static int SlotStart = ShortClick + 1;
		public static int ReelStop = SlotStart + 1;
		public static int CorrectCard = ReelStop + 1;
		public static int LevelUp = CorrectCard +1;
		public static int WildFC = LevelUp + 1;
		public static int ButtonClick = WildFC + 1;
		public static int BonusRound = ButtonClick + 1;
		public static int FiveOfAKind = BonusRound + 1;
		public static int BigWin = FiveOfAKind + 1;
		public static int MegaWin = BigWin + 1;
		public static int SuperMegaWin = MegaWin + 1;
		public static int SpinTheWheel = SuperMegaWin + 1;
		public static int ChooseABox = SpinTheWheel + 1;
		public static int FreeSpins = ChooseABox + 1;
		public static int SpinWin = FreeSpins + 1;
		public static int Lose = SpinWin + 1;
		public static int Coin = Lose + 1;
		public static int Star = Coin + 1;
		public static int LevelUpVoice = Star + 1;
		public static int MachineUnlock = LevelUpVoice + 1;

		/// <summary>
		/// Amazing through Wow take indices 21 to 25.
		/// </summary>
		public static int Amazing = MachineUnlock + 1;
		public static int Crazy = Amazing + 1;
		public static int Excellent = Crazy + 1;
		public static int Jackpot = Excellent + 1;
		public static int Wow = Jackpot + 1;

		/// <summary>
		/// Static initializers run in textual order, so this array gets the computed values 21 to
		/// 25; it copies them and does not follow later reassignment of those fields.
		/// </summary>
		public static int[] Encouragement = new int[] { Amazing, Crazy, Excellent, Jackpot, Wow };
	}
}

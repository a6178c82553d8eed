/*
 * Message kinds for lobby and slot screens, plus a display action pairing an id and callback with
 * a priority.
 */
namespace BE
{
	public enum SlotGenericMsgType
	{
		/// <summary>
		/// None is -1, so Options is 0 and Max equals the real entry count, here 9.
		/// </summary>
		None = -1,
		Options,
		LevelUp,
		FreeSpinsStart,
		FreeSpinsEnd,
		WinSplash,
		RateUs,
		NotEnoughCoins,
		NewMachineUnlocked,
		DailyGoalCompleted,
		Max
	}

	public enum LobbyGenericMsgType
	{
		None = -1,
		Quit,
		Options,
		FacebookLogin,
		FacebookLoginNoBonus,
		RateUs,
		DailyBonus,
		EnablePush,
		WelcomeBonus,
		CrossPromo,
		DailyGoal,
		Loading,
		Max
	}

	public enum GenericMsgType
	{
		None = -1,
		Lobby,
		Slot,
		Max
	}

	public struct DisplayAction
	{
		public int id;
		public System.Action action;
		public DisplayPriority priority;
	}

	public enum DisplayPriority
	{
		Low,
		Medium,
		High,
		Nested
	}
}

namespace BE
{
	/// <summary>
	/// Slots of SlotGame.SplashCount. The win splashes 0 to 3 share GenericTimedPopup's dialog;
	/// 4 is the coin trail.
	/// </summary>
	public enum PopUpMsgType
	{
		GenericTimedPopup = 0,
		FreeSpinsStart = 6,
		FreeSpinsEnd = 7,
		DailyGoalCompleted = 8,
		LevelUp = 9,
		NewMachineUnlocked = 10,
		RateUs = 11,
	}
}

namespace BE
{
	/// <summary>
	/// What SlotGame.Spin answers: the spin started, a spin is still running, or the gold does
	/// not cover the bet.
	/// </summary>
	public enum SlotReturnCode
	{
		Success,
		InSpin,
		NoGold,
	}
}

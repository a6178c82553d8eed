/*
 * Names the kinds of win a spin reaches, from none to a bonus round.
 */
namespace BE
{
	public enum SlotWinType
	{
		None,
		FiveOfAKind,
		BigWin,
		MegaWin,
		SuperMegaWin,
		BonusRound,
	}
}

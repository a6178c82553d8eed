/*
 * SlotGame pays Normal symbols along lines, and Scatter and Bonus symbols anywhere on the reels.
 */
namespace BE
{
	public enum SymbolType
	{
		Normal,
		Wild,
		Wild2X,
		Wild3X,
		WildFC,
		Scatter,
		Bonus,
	}
}

using BE;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The dialogs through the scenes. Machine 1 opens at 20 lines of 5: three A on every line win
/// 1,000, a big win, paid through the coin trail.
/// </summary>
public class DialogsTests : GameTest
{
	static void SpinAWin()
	{
		Reels("A", "A", "A", "K", "Q");
		Tap("Spin");
		// The win is paid through the coin trail, so the test waits on past Spinable.
		WaitFor(() => Slot.Spinable());
		Wait(2);
	}

	static string Sprite(string name)
	{
		return Find(name).GetComponent<Image>().sprite.name;
	}

	/// <summary>
	/// As SlotGame opens its bonus splash; gives the gold before it.
	/// </summary>
	static int Bonus(int type, int reward)
	{
		EnterMachine1();
		// Sets the splash state, so AssertBonusEnded can see the bonus clear it.
		Slot.SplashCount[5] = 1;
		Slot.InSplashShow = true;
		BEDisplayManager.instance.DisplayBonus(type, reward);
		// Read while the splash is open, before anything is paid.
		return Gold;
	}

	static void AssertBonusEnded(int gold)
	{
		Assert.Equal(gold, Gold);
		Assert.Equal(0, Slot.SplashCount[5]);
		Assert.False(Slot.InSplashShow);
		Assert.False(BEDisplayManager.instance.IsDisplaying());
	}

	[Fact]
	public void BackKeyClosesTheTopDialogInTheLobbyAndOpensQuitWhenNoneIsOpen()
	{
		CloseDialogs();
		Tap("Options");
		// The first back key only closes Options. Quit opens only when no dialog is open, and a
		// third press closes it.
		Escape();
		Assert.Null(Find("OptionsDialog"));
		Assert.Null(Find("QuitDialog"));
		Escape();
		Assert.NotNull(Find("QuitDialog"));
		Escape();
		Assert.False(BEDisplayManager.instance.IsDisplaying());
	}

	[Fact]
	public void MessageOkClosesItAndCallsBackWithoutClosingADisplay()
	{
		CloseDialogs();
		bool called = false;
		UISGMessage.Show("Shop", "The purchase did not go through", MsgType.Ok, () => called = true);
		Assert.Equal("The purchase did not go through", TextOf("MessageText"));
		Tap("MessageOk");
		Assert.True(called);
		Assert.Null(Find("MessageDialog"));
	}

	[Fact]
	public void PayTableShowsThePaysAtTheBetAndTheBackKeyClosesItInTheSlot()
	{
		EnterMachine1();
		Tap("PayTable");
		// Pays are multiplied by the line bet. After one tap of Bet, three A pay 10 instead of 50.
		Assert.Contains("Symbol_A:  3 = 50  4 = 200  5 = 750", TextOf("Pays"));
		Assert.Contains("Symbol_Scatter:  3 = 5  4 = 10  5 = 15 free spins", TextOf("Pays"));
		Assert.Contains("Symbol_Bonus:  3 = 300  4 = 500  5 = 1,000 bonus", TextOf("Pays"));
		Escape();
		Assert.Null(Find("PayTableDialog"));
		Assert.NotNull(Find("SceneSlotGame"));
		Tap("Bet");
		Tap("PayTable");
		Assert.Contains("Symbol_A:  3 = 10  4 = 40  5 = 150", TextOf("Pays"));
		Tap("PayTableClose");
		Assert.False(BEDisplayManager.instance.IsDisplaying());
	}

	[Fact]
	public void DoubleOrNothingQuadruplesOnASuitDoublesOnAColourAndCollectsTheGain()
	{
		EnterMachine1();
		int gold = Gold;
		SpinAWin();
		Tap("Double");
		// The stand-in's Random is System.Random, so the cards are known.
		Random.InitState(3);
		System.Random cards = new System.Random(3);
		Tap(UIDoubleGame.Suits[cards.Next(0, 4)]);
		// 1,000 times 4 on a suit, then times 2 on a colour: 8,000.
		Assert.Equal("4,000", TextOf("DoubleStake"));
		Tap(cards.Next(0, 4) < 2 ? "Red" : "Black");
		Assert.Equal("8,000", TextOf("DoubleStake"));
		Assert.Contains("DON:PlayedDouble 2", output.ToString());
		Tap("DoubleCollect");
		Wait(1);
		Assert.Equal(gold - 100 + 8000, Gold);
		Assert.Equal("8,000", TextOf("TotalWin"));
		Assert.Null(Find("DoubleGameDialog"));
		Assert.False(BEDisplayManager.instance.IsDisplaying());
	}

	[Fact]
	public void DoubleOrNothingClosedBeforeAGuessChangesNothingAndAWrongGuessLosesTheWin()
	{
		EnterMachine1();
		int gold = Gold;
		SpinAWin();
		Tap("Double");
		Escape();
		Assert.Null(Find("DoubleGameDialog"));
		Assert.NotNull(Find("SceneSlotGame"));
		// Closing before a guess keeps the 1,000 that was already paid.
		Assert.Equal(gold - 100 + 1000, Gold);
		SpinAWin();
		Tap("Double");
		Random.InitState(3);
		// Guessing the other colour loses the second win, so only the first 1,000 stays after two
		// bets of 100.
		Tap(new System.Random(3).Next(0, 4) < 2 ? "Black" : "Red");
		Assert.Equal(gold - 200 + 1000, Gold);
		Assert.Equal("Lost 1,000 coins...", TextOf("Info"));
		Assert.False(BEDisplayManager.instance.IsDisplaying());
	}

	[Fact]
	public void TreasureBonusOpensTheChosenBoxFullPaysAndFreesTheSplash()
	{
		int gold = Bonus(0, 500);
		Assert.Equal("TreasureClosed Machine1", Sprite("Box2"));
		// The back key leaves a bonus open, and the slot too.
		Escape();
		Tap("Box2");
		Assert.Equal("TreasureOpenFull Machine1", Sprite("Box2"));
		Assert.Equal("TreasureOpenEmpty Machine1", Sprite("Box1"));
		// Once a box is picked, the other boxes are disabled.
		Assert.False(Find("Box3").GetComponent<Button>().interactable);
		Wait(2);
		AssertBonusEnded(gold + 500);
		Assert.Contains("TreasureBonus", output.ToString());
	}

	[Fact]
	public void WheelBonusTurnsForSecondsThenPaysAndFreesTheSplash()
	{
		int gold = Bonus(1, 500);
		Tap("SpinWheel");
		Wait(2);
		// Two seconds in, the wheel is still turning and nothing is paid yet.
		Assert.Equal(gold, Gold);
		Assert.NotNull(Find("WheelBonusDialog"));
		Wait(3);
		AssertBonusEnded(gold + 500);
		Assert.Contains("WheelBonus", output.ToString());
	}

	[Fact]
	public void ABonusSpinPaysTheBonusThenTheSplashesEndAndTheButtonsComeBack()
	{
		EnterMachine1();
		int gold = Gold;
		// Three bonus symbols, worth 3 total bets; no line pays.
		Reels("Bonus,A,K", "J", "Bonus,Q,K", "S4", "Bonus,J,Q");
		Tap("Spin");
		WaitFor(() => Find("WinSplash")?.GetComponent<TextMeshProUGUI>().text == "Bonus Round!");
		WaitFor(() => Find("TreasureBonusDialog") != null || Find("WheelBonusDialog") != null);
		// Either bonus may come, so the test takes whichever opened.
		Tap(Find("TreasureBonusDialog") != null ? "Box1" : "SpinWheel");
		WaitFor(() => Slot.Spinable());
		// 300 is three total bets of 100.
		AssertBonusEnded(gold - 100 + 300);
		Assert.True(Find("Spin").GetComponent<Button>().interactable);
	}
}

using System;
using System.Linq;
using BE;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The slot machine through the SlotGame scene. Machine 1 opens at 20 lines of 5, a total bet of
/// 100; the tests give the reels strips whose rows they know.
/// </summary>
public class MachineTests : GameTest
{
	static void SpinToEnd()
	{
		Tap("Spin");
		WaitFor(() => Slot.Spinable());
	}

	[Fact]
	public void ChargedSpinTakesTheTotalBetPaysThroughTheCoinTrailAndGivesExperience()
	{
		EnterMachine1();
		int gold = Gold;
		Reels("A", "A", "A", "K", "Q");
		Tap("Spin");
		Assert.Equal(gold - 100, Gold);
		WaitFor(() => Slot.IsInLinesShow());
		// A key ends the lines show at once.
		Player.Key(KeyCode.Space);
		Assert.False(Slot.IsInLinesShow());
		WaitFor(() => Slot.Spinable());
		Wait(2);
		// Each of the 20 lines pays three A at 10 bets of 5.
		Assert.Equal(20 * 10 * 5, Slot.gameResult.SpinWin);
		Assert.Equal(gold - 100 + 1000, Gold);
		Assert.Equal(100, BESetting.Experience);
		Assert.Equal("Won <color=#2BAFE4FF>1,000</color> coins in <color=#2BAFE4FF>20</color> lines", TextOf("Info"));
	}

	[Fact]
	public void SpinTappedTheMomentItComesBackAfterAWinKeepsItsChargeAndTheWin()
	{
		EnterMachine1();
		int gold = Gold;
		Reels("A", "A", "A", "K", "Q");
		Tap("Spin");
		WaitFor(() => Find("Spin").GetComponent<Button>().interactable);
		Reels("A", "K", "Q", "J", "S1");
		SpinToEnd();
		Wait(2);
		Assert.Equal(gold - 200 + 1000, Gold);
	}

	[Fact]
	public void TheBackKeyDoesNotLeaveTheMachineWhileItSpins()
	{
		EnterMachine1();
		Tap("Spin");
		Wait(1);
		Escape();
		Wait(0.1f);
		Assert.NotNull(Find("SceneSlotGame"));
	}

	/// <summary>
	/// Auto spin turns itself off when the gold runs out, and the buttons come back.
	/// </summary>
	[Fact]
	public void AutoSpinOutOfGoldTurnsOffAndGivesTheButtonsBack()
	{
		EnterMachine1();
		BESetting.Gold.ChangeTo(150);
		Reels("A", "K", "Q", "J", "S1");
		Tap("AutoSpin");
		WaitFor(() => Find("NotEnoughCoinsDialog") != null);
		Assert.False(Find("AutoSpin").GetComponent<Toggle>().isOn);
		Tap("NotEnoughCoinsClose");
		Wait(1);
		Assert.Null(Find("NotEnoughCoinsDialog"));
		Tap("Spin");
		Assert.NotNull(Find("NotEnoughCoinsDialog"));
		Assert.Equal(50, Gold);
	}

	[Fact]
	public void LineAndBetButtonsSetTheTotalBetAndAutoSpinSpinsUntilTurnedOff()
	{
		EnterMachine1();
		int gold = Gold;
		Tap("Lines");
		Assert.Equal("1", TextOf("Line"));
		Assert.NotNull(Find("Marker1"));
		Assert.Null(Find("Marker2"));
		// Past the level's highest bet the bet starts again from the first.
		Tap("Bet");
		Assert.Equal("1", TextOf("TotalBet"));
		Tap("MaxLine");
		Assert.Equal("20", TextOf("TotalBet"));
		Assert.NotNull(Find("Marker20"));
		Tap("MaxBet");
		Assert.Equal("100", TextOf("TotalBet"));
		Tap("Bet");
		Reels("A", "K", "Q", "J", "S1");
		Tap("AutoSpin");
		Wait(10);
		Tap("AutoSpin");
		WaitFor(() => Slot.Spinable());
		Wait(3);
		Assert.InRange(BESetting.SpinsCount, 4, 5);
		Assert.Equal(gold - 20 * BESetting.SpinsCount, Gold);
	}

	[Fact]
	public void ScattersWinFreeSpinsThatTakeNoGoldAndEndWithTheirTotal()
	{
		EnterMachine1();
		int gold = Gold;
		// A total bet of 20, so the spins' experience stays below level 2 and its splash.
		Tap("Bet");
		Reels("Scatter,A,K", "J", "Scatter,Q,K", "S4", "Scatter,J,Q");
		Tap("Spin");
		WaitFor(() => Find("FreeSpinsStartDialog") != null);
		Assert.Equal("Congratulations!\nYou won <color=#B46801FF>5</color> free spins!", TextOf("FreeSpinsWon"));
		// Six or seven lines pay three A in each free spin.
		Reels("A,K,K", "A", "A", "Q", "J");
		WaitFor(() => Find("FreeSpinsEndDialog") != null);
		Wait(2);
		int wins = Slot.gameResult.FreeSpinTotalWins;
		Assert.InRange(wins, 5 * 6 * 10, 5 * 7 * 10);
		Assert.Contains(wins.ToString("#,###0"), TextOf("FreeSpinsTotal"));
		Assert.Equal(1, BESetting.SpinsCount);
		Assert.Equal(gold - 20 + wins, Gold);
	}

	[Fact]
	public void WinSplashesShowInTurnThenTheLevelUpWithTheMachineItUnlocks()
	{
		CloseDialogs();
		// Level 3: one spin of 200 reaches level 4, which unlocks machine 2.
		BESetting.Experience = 2900;
		Tap("Machine1");
		Wait(0.5f);
		Reels("A", "A", "A", "A", "A");
		Tap("Spin");
		WaitFor(() => Find("WinSplash") != null);
		Assert.Equal("5 of a Kind!", Find("WinSplash").GetComponent<TextMeshProUGUI>().text);
		WaitFor(() => Find("WinSplash")?.GetComponent<TextMeshProUGUI>().text == "Super Mega Win!");
		WaitFor(() => Find("LevelUpDialog") != null);
		Assert.Equal("4", TextOf("NewLevel"));
		Wait(4);
		// Share is on: a second tap shares again but pays nothing more.
		int bonus = int.Parse(TextOf("LevelUpBonusCoins").Replace(",", ""));
		int gold = Gold;
		Tap("Collect");
		Tap("Collect");
		WaitFor(() => Find("NewMachineDialog") != null);
		Wait(3);
		Assert.Equal(gold + bonus, Gold);
		Assert.Single(output.ToString().Split('\n'), line => line.Contains("resource Source " + bonus + " Coins LevelUpBonusWithShare"));
		Assert.Equal("Symbol_S1 Machine2", Find("NewMachineS1").GetComponent<Image>().sprite.name);
		Tap("NewMachineDismiss");
		WaitFor(() => Slot.Spinable());
		Assert.Null(Find("RateUsDialog"));
	}

	[Fact]
	public void ALinePaysTheRunFromTheFirstReelWithWildsStandingIn()
	{
		EnterMachine1();
		// One line, the middle row: K breaks the run of A.
		Tap("Lines");
		Reels("Wild", "A", "Wild", "K", "A");
		SpinToEnd();
		WinItem win = Assert.Single(Slot.gameResult.Wins);
		Assert.Equal(Slot.Symbols.IndexOf(Symbol("A")), win.SymbolIdx);
		Assert.Equal(3, win.Matches);
		Assert.Equal(10 * 5, win.WinGold);
		// Wilds alone pay as Wild.
		Reels("Wild", "Wild", "Wild", "Wild", "Wild");
		SpinToEnd();
		win = Assert.Single(Slot.gameResult.Wins);
		Assert.Equal(Slot.Symbols.IndexOf(Symbol("Wild")), win.SymbolIdx);
		Assert.Equal(5, win.Matches);
		Assert.Equal(2500 * 5, win.WinGold);
	}

	[Fact]
	public void ScattersCountAnywhereAndFreeSpinsWonInsideAddToTheSequence()
	{
		EnterMachine1();
		int gold = Gold;
		Tap("Bet");
		// No two neighbouring reels share a normal symbol, so no line pays.
		Reels("Scatter,A,K", "J", "Scatter,Q,K", "S4", "J");
		SpinToEnd();
		Assert.False(Slot.gameResult.InFreeSpin());
		Reels("Scatter,A,K", "Scatter,Q,J", "Scatter,S1,S2", "Scatter,S3,S4", "J");
		Tap("Spin");
		WaitFor(() => Slot.gameResult.FreeSpinTotalCount != 0);
		Assert.Equal(10, Slot.gameResult.FreeSpinTotalCount);
		Assert.Equal(1, Slot.gameResult.FreeSpinCount);
		Reels("Scatter,A,K", "J", "Scatter,Q,K", "S4", "Scatter,J,Q");
		WaitFor(() => Slot.gameResult.FreeSpinCount == 2);
		Assert.Equal(15, Slot.gameResult.FreeSpinTotalCount);
		Assert.Equal(5, Slot.gameResult.NewFreeSpinCount);
		Assert.Equal(15, Slot.gameResult.FreeSpinAccumCount);
		Reels("A", "K", "Q", "J", "S1");
		WaitFor(() => !Slot.gameResult.InFreeSpin() && Slot.Spinable());
		Assert.Equal(16, Slot.gameResult.FreeSpinCount);
		Assert.Equal(gold - 40, Gold);
		Tap("Spin");
		Assert.Equal(0, Slot.gameResult.FreeSpinTotalCount);
		Assert.Equal(gold - 60, Gold);
	}

	[Fact]
	public void ABigWinAsksForARatingUntilThisVersionIsRatedEvenAfterARestart()
	{
		for (int run = 0; run < 2; run++)
		{
			if (run == 1)
				Restart();
			EnterMachine1();
			BESetting.RATEUS_SessionsSinceLastPopUp = 3;
			// 1,000 is 10 total bets: a big win.
			Reels("A", "A", "A", "K", "Q");
			Tap("Spin");
			WaitFor(() => Find("RateUsDialog") != null || (Slot.Spinable() && Slot.gameResult.SpinWin != 0));
			if (run == 0)
			{
				Assert.Equal(0, BESetting.RATEUS_SessionsSinceLastPopUp);
				Tap("RateYes");
				Tap("RatePositiveDismiss");
			}
		}
		Assert.Single(output.ToString().Split('\n'), line => line.Contains("design Machine1:RateUsAuto"));
	}
}

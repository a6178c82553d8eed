/*
 * Drives the lobby's timed rewards through taps, waits and restarts: the daily bonus and push
 * prompt, the hourly coins, the daily goal, and the notifications scheduled on pause and quit.
 * Time is moved by writing past timestamps from Ago into PlayerPrefs or BESetting. The test then
 * waits a frame, or restarts on the same preferences file so the next run reads them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BE;
using UnityEngine;
using UTNotifications;
using Xunit;

public class RewardsTests : GameTest
{
	static string Ago(double hours)
	{
		// Gives local time that many hours back, in round-trip format; Ago(24) is a day ago and
		// Ago(0.001) is about 3.6 seconds ago.
		return DateTime.Now.AddHours(-hours).ToString("o", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// From the first start's welcome dialog to the daily bonus, past Facebook and the daily goal.
	/// </summary>
	static void OpenDailyBonus()
	{
		Tap("ClaimWelcomeBonus");
		Wait(3);
		Tap("FBCancel");
		Escape();
		Wait(1);
		Assert.Equal("500 coins!", TextOf("DailyBonusAmount"));
	}

	[Fact]
	public void DailyBonusPaysTheLevelsBonusThenTheNotificationsPromptNotAgainTheSameDay()
	{
		OpenDailyBonus();
		Tap("ClaimDailyBonus");
		Wait(3);
		// 10,500 is the 10,000 welcome bonus plus the 500 daily bonus; enabling push then adds
		// 1,500 more.
		Assert.Equal(10500, Gold);
		Tap("PromoClose");
		Tap("EnablePush");
		Wait(3);
		Assert.Equal(12000, Gold);

		Restart();
		Wait(1);
		Assert.Null(Find("DailyBonusDialog"));
	}

	[Fact]
	public void LaterPaysNothingAndTheNextDaysBonusAsksNoMore()
	{
		OpenDailyBonus();
		Tap("ClaimDailyBonus");
		Wait(3);
		Tap("PromoClose");
		Tap("PushLater");
		Wait(3);
		Assert.Equal(10500, Gold);

		// Moving the last claim a day back makes the bonus due again. At this experience it is
		// 800, so gold goes from 10,500 to 11,300.
		PlayerPrefs.SetString(DailyRewards.LastClaimKey, Ago(24));
		BESetting.Experience = 3000;
		Restart();
		Assert.Equal("800 coins!", TextOf("DailyBonusAmount"));
		Tap("ClaimDailyBonus");
		Wait(3);
		Assert.Equal(11300, Gold);
		Assert.Null(Find("EnablePushDialog"));
	}

	[Fact]
	public void HourlyCoinsArePaidOnlyWhenReadyWhileTheCoinsSpin()
	{
		CloseDialogs();
		int gold = Gold;
		Assert.NotNull(Find("SpinningCoins"));
		Tap("HourlyBonus");
		Wait(3);
		Assert.Equal(gold + 250, Gold);
		Assert.StartsWith("59:", TextOf("HourlyBonus"));
		Assert.Null(Find("SpinningCoins"));

		Tap("HourlyBonus");
		Wait(3);
		Assert.Equal(gold + 250, Gold);

		// Setting the next time 3.6 seconds in the past makes the hourly coins ready; the short
		// wait lets the lobby update its label.
		PlayerPrefs.SetString(TimedRewards.NextKey, Ago(0.001));
		Wait(0.1f);
		Assert.Equal("Free coins!", TextOf("HourlyBonus"));
		Assert.NotNull(Find("SpinningCoins"));
		Tap("HourlyBonus");
		Wait(3);
		Assert.Equal(gold + 500, Gold);
	}

	[Fact]
	public void DailyGoalIsShownItsRewardPaidOnceAndANewOneSetPastItsDeadline()
	{
		Tap("ClaimWelcomeBonus");
		Wait(3);
		Tap("FBCancel");
		int goal = BESetting.DG_Goal, reward = BESetting.DG_Reward;
		Assert.Equal(1, BESetting.DG_World);
		Assert.Contains(goal + "</color> spins", TextOf("DailyGoalHeader"));
		Assert.StartsWith("<color=#FFC300FF>0/" + goal + " (0%)\n" + reward.ToString("#,###0") + "</color> Coins", TextOf("DailyGoalProgress"));
		// A fresh goal's deadline is a day away, so its countdown starts at 23:59.
		Assert.Contains(">23:59:", TextOf("DailyGoalProgress"));
		CloseDialogs();
		int gold = Gold;

		BESetting.DG_Status = (int)DailyGoalStatus.Completed_Not_Redeemed;
		// Two restarts with a single reward expected show that the reward is paid once, not on
		// every start.
		Restart();
		Restart();
		Assert.Equal(gold + reward, Gold);
		Assert.Equal((int)DailyGoalStatus.Completed_And_Redeemed, BESetting.DG_Status);
		Assert.Null(Find("DailyGoalDialog"));

		// A deadline just past makes the next start set a new active goal.
		BESetting.DG_Deadline = Ago(0.001);
		Restart();
		Assert.Equal((int)DailyGoalStatus.Active, BESetting.DG_Status);
		Assert.NotNull(Find("DailyGoalDialog"));
	}

	[Fact]
	public void DailyGoalCountsSpinsOnItsMachineOnlyThenSplashesAndPaysBackInTheLobby()
	{
		Tap("ClaimWelcomeBonus");
		Wait(3);
		Tap("FBCancel");
		Tap("GoToMachine");
		Wait(0.5f);
		Assert.Equal(Scene.Machines[0], BESetting.currentScene);
		// Reels that win nothing, so no other splash comes first.
		string[] strips = { "A", "K", "Q", "J", "S1" };
		for (int i = 0; i < strips.Length; i++)
			SlotGame.instance.Reels[i].Strip = new List<Symbol> { SlotGame.instance.Symbols.Find(s => s.prfab.name == "Symbol_" + strips[i]) };

		// World 2 is not this machine, so the spin leaves progress at 0.
		BESetting.DG_World = 2;
		Tap("Spin");
		Assert.Equal(0, BESetting.DG_Progress);
		Wait(8);
		BESetting.DG_World = 1;
		// Progress is one short of the goal, so this spin completes it.
		BESetting.DG_Progress = BESetting.DG_Goal - 1;
		Tap("Spin");
		Assert.Equal((int)DailyGoalStatus.Completed_Not_Redeemed, BESetting.DG_Status);
		Wait(4);
		Assert.Contains(BESetting.DG_Reward.ToString("#,###0"), TextOf("DailyGoalCompleted"));
		Wait(4);
		int gold = Gold;
		Tap("BackToLobby");
		Wait(1);
		Assert.Equal(gold + BESetting.DG_Reward, Gold);
	}

	[Fact]
	public void ASpinRefusedForLackOfGoldDoesNotCountTowardTheDailyGoal()
	{
		EnterMachine1();
		BESetting.DG_World = 1;
		int progress = BESetting.DG_Progress;
		// 50 gold is below machine 1's total bet of 100, so the spin is refused.
		BESetting.Gold.ChangeTo(50);
		Tap("Spin");
		Assert.Equal(progress, BESetting.DG_Progress);
	}

	[Fact]
	public void QuitFromTheLobbySchedulesTheRewardsAndPauseTheRepeatingReminder()
	{
		CloseDialogs();
		Tap("HourlyBonus");
		// Pausing schedules the repeating reminder every 86,400 seconds; resuming clears every
		// scheduled notification.
		Player.Pause(true);
		Assert.Contains(Manager.Instance.Scheduled, n => n.id == (int)BENotifications.MessageID.Repeating && n.repeatSeconds == 86400);
		Player.Pause(false);
		Assert.Empty(Manager.Instance.Scheduled);

		Escape();
		Tap("QuitGame");
		Assert.True(Player.Quitting);
		// Quitting schedules the daily reward for the next midnight, and the hourly one about an
		// hour out because the hourly coins were just taken.
		Assert.Contains(Manager.Instance.Scheduled, n => n.id == (int)BENotifications.MessageID.DailyReward && n.time == DateTime.Today.AddDays(1));
		Assert.Contains(Manager.Instance.Scheduled, n => n.id == (int)BENotifications.MessageID.HourlyReward && n.seconds > 3590);
	}
}

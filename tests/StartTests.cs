/*
 * Plays the first and later starts from the lobby: the welcome bonus and Facebook offer, the
 * settings kept across Restart, the rate-us answers, the cross promo and which machines open.
 * Analytics events and opened addresses are checked in the output writer, where each address shows
 * as an "(opens ...)" line.
 */
using BE;
using UnityEngine.UI;
using UTNotifications;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FirstStartShowsTheLobbyPaysTheWelcomeBonusThenOffersFacebook()
	{
		Assert.Equal("Welcome to " + BESetting.GameName, TextOf("Title"));
		Assert.Equal("1", TextOf("Level"));
		Assert.Null(Find("WatchAd1"));
		Assert.NotNull(Find("WatchAd2"));
		Tap("ClaimWelcomeBonus");
		Wait(3);
		// The welcome bonus is 10,000, shown with a thousands separator.
		Assert.Equal(10000, Gold);
		Assert.Equal("10,000", TextOf("Gold"));
		Assert.NotNull(Find("FacebookDialog"));
	}

	[Fact]
	public void LaterStartCountsASessionAndKeepsProgressAndSettings()
	{
		CloseDialogs();
		Tap("Options");
		Tap("MuteMusic");
		int gold = Gold;
		Restart();
		// The restart counts as the second session, and the music mute set before it survives.
		Assert.Equal(2, BESetting.HowManySessionsMade);
		Assert.Equal(gold, Gold);
		Assert.Null(Find("WelcomeBonusDialog"));
		Tap("Options");
		Assert.True(Find("MuteMusic").GetComponent<Toggle>().isOn);
		Assert.False(Find("MuteSound").GetComponent<Toggle>().isOn);
	}

	[Fact]
	public void FacebookConnectPaysItsBonusOnceAndSetsThePicture()
	{
		Tap("ClaimWelcomeBonus");
		Wait(3);
		Tap("FBConnect");
		Wait(3);
		// The Facebook bonus is added once, on top of the 10,000 welcome bonus.
		Assert.Equal(10000 + BEExperienceManager.GetFBConnectBonus(0), Gold);
		Assert.NotNull(Find("FBProfilePicture").GetComponent<Image>().sprite);
		Assert.Null(Find("FacebookDialog"));
	}

	[Fact]
	public void FacebookCancelClosesWithoutPaying()
	{
		Tap("ClaimWelcomeBonus");
		Wait(3);
		Tap("FBCancel");
		Assert.Null(Find("FacebookDialog"));
		Assert.Equal(10000, Gold);
		Assert.Contains("Lobby:FB:Dismissed", output.ToString());
	}

	[Fact]
	public void RateUsAnswersAndPrivacyPolicyOpenTheirAddresses()
	{
		CloseDialogs();
		Tap("Options");
		Tap("PrivacyPolicy");
		Assert.Contains("(opens " + BESetting.privacyPolicy + ")", output.ToString());
		Tap("OptionsRateUs");
		Tap("RateYes");
		Tap("RateNow");
		Assert.Contains("(opens market://details?id=", output.ToString());
		// Rating now records the running app version as rated.
		Assert.Equal(UnityEngine.Application.version, BESetting.RATEUS_LastVersionRated);
		Tap("OptionsRateUs");
		Tap("RateNo");
		Tap("Feedback");
		Assert.Contains("(opens mailto:", output.ToString());
		Tap("OptionsRateUs");
		Tap("RateLater");
		// Later closes only the rating dialog and leaves the options open.
		Assert.Null(Find("RateUsDialog"));
		Assert.NotNull(Find("OptionsDialog"));
	}

	[Fact]
	public void CrossPromoShowsAfterThreeSecondsAndFromTheFreeGameButton()
	{
		Tap("ClaimWelcomeBonus");
		Wait(3);
		Tap("FBCancel");
		Escape();
		Tap("ClaimDailyBonus");
		Wait(3);
		Assert.NotNull(Find("CrossPromoDialog"));
		Tap("PromoAd");
		Assert.Contains("Tapdaq: click on lobby", output.ToString());
		Tap("PromoClose");
		Tap("PushLater");
		// Waiting past the three seconds again shows the promo does not come back by itself; only
		// the Free Game button brings it.
		Wait(4);
		Assert.Null(Find("CrossPromoDialog"));
		Tap("FreeGame");
		Assert.NotNull(Find("CrossPromoDialog"));
		Tap("PromoClose");
		// A texture that failed to load, or has not yet: the promo shows without it.
		Tapdaq.AdManager.GetNativeAd(Tapdaq.TDNativeAdType.IMAGE_FULL_AD, "lobby").texture = null;
		Tap("FreeGame");
		Assert.NotNull(Find("CrossPromoDialog"));
	}

	[Fact]
	public void MachinesOpenWhenUnlockedOrAfterAnAdAndBackToLobbyReturns()
	{
		CloseDialogs();
		// Machine 2 is locked at the start, so tapping it stays in the lobby.
		Tap("Machine2");
		Wait(1);
		Assert.NotNull(Find("SceneLobby"));
		Tap("Machine1");
		Wait(1);
		Assert.Equal("Background Machine1", Find("Background").GetComponent<Image>().sprite.name);
		Tap("BackToLobby");
		Wait(1);
		Assert.NotNull(Find("SceneLobby"));
		// Machine 3 opens after an ad, and the back key leaves it for the lobby.
		Tap("WatchAd3");
		Wait(1);
		Assert.Equal("Background Machine3", Find("Background").GetComponent<Image>().sprite.name);
		Escape();
		Wait(1);
		Assert.NotNull(Find("SceneLobby"));
	}

	[Fact]
	public void SlotOptionsRateUsAndSaveTheSoundToggleAcrossRuns()
	{
		EnterMachine1();
		Tap("Options");
		Tap("OptionsRateUs");
		Tap("RateLater");
		Assert.Null(Find("RateUsDialog"));
		Tap("MuteSound");
		Tap("OptionsClose");
		Assert.Null(Find("OptionsDialog"));
		Restart();
		// The sound mute was saved, so the next run starts at volume 0.
		Assert.Equal(0, BESetting.SoundVolume);
	}
}

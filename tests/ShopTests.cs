using BE;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// From the lobby: an unpaid pack gives nothing and says so, an ad pays, close ends the display.
	/// </summary>
	[Fact]
	public void LobbyShopGivesNothingUnpaidPaysForAnAdAndCloses()
	{
		CloseDialogs();
		Tap("Shop");
		Assert.True(BESetting.isShopOpen);
		int gold = Gold;
		Tap("Buy1");
		Assert.Equal(gold, Gold);
		Assert.Equal("The purchase did not go through.", TextOf("MessageText"));
		Tap("MessageOk");

		Tap("ShopWatchAd");
		Assert.Equal(gold + BEIAPItems.CoinsForWatchingAd(), Gold);

		Tap("ShopClose");
		Assert.False(BESetting.isShopOpen);
		Assert.Null(Find("ShopDialog"));
		Assert.False(BEDisplayManager.instance.IsDisplaying());
	}

	[Fact]
	public void TheBackKeyClosesTheMessageBeforeTheShopUnderIt()
	{
		CloseDialogs();
		Tap("Shop");
		Tap("Buy1");
		Escape();
		Assert.Null(Find("MessageDialog"));
		Assert.NotNull(Find("ShopDialog"));
		Escape();
		Assert.Null(Find("ShopDialog"));
	}

	[Fact]
	public void SlotShopAddsAPaidPackAndTheBackKeyClosesIt()
	{
		EnterMachine1();
		Stores.AppStore.AnswerPaid = true;
		Tap("Shop");
		int gold = Gold;
		Tap("Buy2");
		Assert.Equal(gold + BEIAPItems.Items[1].coins, Gold);
		// The back key closes the shop and leaves the machine open.
		Escape();
		Wait(0.5f);
		Assert.False(BESetting.isShopOpen);
		Assert.NotNull(Find("SceneSlotGame"));
	}

	/// <summary>
	/// The welcome bonus unclaimed, machine 1 has no gold to spin with.
	/// </summary>
	[Fact]
	public void NotEnoughCoinsOpensTheShopOrPaysAnAdThroughTheTrail()
	{
		Tap("Machine1");
		Wait(0.5f);
		Tap("Spin");
		Assert.Equal(0, BESetting.Experience);
		Assert.Equal(0, BESetting.SpinsCount);
		Tap("BuyCoins");
		Assert.Null(Find("NotEnoughCoinsDialog"));
		Assert.NotNull(Find("ShopDialog"));
		Tap("ShopClose");

		Tap("Spin");
		Tap("WatchAdForCoins");
		Assert.Equal(0, Gold);
		Wait(3);
		Assert.Equal(BEIAPItems.CoinsForWatchingAd(), Gold);
		Assert.Null(Find("NotEnoughCoinsDialog"));
		Assert.False(BEDisplayManager.instance.IsDisplaying());
	}
}

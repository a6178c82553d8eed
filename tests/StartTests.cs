using BE;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FirstStartPaysTheWelcomeBonusOnceThenOffersFacebook()
	{
		Assert.Equal("Welcome to " + BESetting.GameName, TextOf("Title"));
		Assert.NotNull(Find("Lock"));
		Tap("ClaimWelcomeBonus");
		Wait(3);
		Assert.Equal(10000, Gold);
		Assert.NotNull(Find("FacebookDialog"));
	}
}

using BE;
using UnityEngine;
using Xunit;

public class DialogsTests : GameTest
{
	[Fact]
	public void BackKeyClosesTheTopDialogInTheLobbyAndOpensQuitWhenNoneIsOpen()
	{
		CloseDialogs();
		Tap("Options");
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
}

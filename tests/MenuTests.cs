/*
 * Tests for level 1, the main menu. They cover its ads, the exit dialog opened with escape, and
 * its four buttons. While the exit dialog is open, the menu buttons are disabled and other input
 * is ignored.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	static readonly string[] menuButtons = { "moreFun", "play", "store", "removeAds" };
	static readonly string[] exitDialog = { "blackSheet", "exitDialog", "no", "yes" };

	[Fact]
	public void MenuStartsWithAdsAndTheExitDialogHidden()
	{
		Begin(1);
		Run("wait 2");
		// By two seconds the logo has slid to x -1.
		Assert.Equal(-1, At("logo").x, 3);
		Assert.True(Logged("ad: sequence 0 shown") && Logged("ad: banner shown") && Logged("analytics: screen on main menu"));
		Assert.All(exitDialog, name => Assert.False(Shown(name)));
		Assert.False(Enabled("no") || Enabled("yes"));
		Assert.All(menuButtons, name => Assert.True(Enabled(name)));
	}

	[Fact]
	public void WithAdsRemovedTheBannerIsHiddenOnlyWhereItExists()
	{
		Begin(0);
		// One frame lets the splash start before the purchase, so that ads are removed before any
		// scene shows them.
		Runtime.Frame();
		Buy("noAds Buy_RemoveAds_ButtonClick", 1);
		Run("wait 0.1");
		Assert.False(Logged("ad: sequence") || Logged("ad: banner"));
		Begin(1);
		Run("wait 0.1");
		Buy("noAds Buy_RemoveAds_ButtonClick", 1);
		// Clearing the log means "banner hidden" must come from the menu after the purchase.
		Runtime.Log.Clear();
		Run("wait 0.1");
		Assert.True(Logged("ad: banner hidden"));
		Assert.False(Logged("ad: sequence"));
	}

	[Fact]
	public void EscapeOpensTheExitDialogNoClosesItAndYesQuits()
	{
		Begin(1);
		Run("wait 0.1", "key escape");
		Assert.All(exitDialog, name => Assert.True(Shown(name)));
		Assert.True(Enabled("no") && Enabled("yes"));
		Assert.All(menuButtons, name => Assert.False(Enabled(name)));
		// With the dialog open, tapping play and a second escape do nothing. "It is in update" is
		// logged once, and no level 2 load is logged.
		Run("tap play PlayButtonPressed", "key escape");
		Assert.Single(Runtime.Log, line => line == "It is in update");
		Assert.False(Logged("level 2"));

		Run("tap no exitNo");
		Assert.All(exitDialog, name => Assert.False(Shown(name)));
		Assert.False(Enabled("no") || Enabled("yes"));
		Assert.All(menuButtons, name => Assert.True(Enabled(name)));
		Run("key escape");
		Assert.True(Shown("exitDialog"));
		Run("tap yes exitYes");
		Assert.True(Logged("analytics: screen Exit Clicked"));
		// Yes logs the analytics screen and then quits the app.
		Assert.True(Runtime.Quit);
	}

	[Fact]
	public void MenuButtonsOpenTheirPlaces()
	{
		Begin(1);
		Run("wait 0.1", "tap play PlayButtonPressed");
		Assert.True(Logged("sound: buttonSound plays") && Logged("level 2 loads"));
		Begin(1);
		Run("wait 0.1", "tap moreFun MoreFunButtonPressed");
		Assert.True(Logged("opens https://play.google.com/store/apps/developer?id="));
		foreach (var button in new[] { "store StoreButtonPressed", "removeAds RemoveAdsButtonPressed" })
		{
			Begin(1);
			Run("wait 0.1", "tap " + button);
			// Both buttons set isMainMenu before going to the store. The store's back button reads
			// this flag, as StoreTests shows.
			Assert.True(GameManager.Instance.isMainMenu);
			Assert.True(Logged("level 7 loads"));
		}
	}
}

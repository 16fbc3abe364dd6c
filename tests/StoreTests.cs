/*
 * Tests for level 7, the store. It is reached from the menu's store button or from a locked girl
 * on the choice scene. Runtime.MarketPays decides whether a started purchase completes. The back
 * button returns to the scene that opened the store, using GameManager.Instance.isMainMenu.
 */
using UnityEngine;
using Xunit;

public class StoreTests : Play
{
	/// <summary>The store's goods come from level 0.</summary>
	static void Store(bool fromMenu = false)
	{
		// Begin loads level 0 first, which registers the goods. A locked girl on level 2 opens the
		// store.
		Begin(fromMenu ? 1 : 2);
		Run("wait 0.1", fromMenu ? "tap store StoreButtonPressed" : "tap girl GirlLogoPressed", "wait 0.1");
	}

	[Fact]
	public void StoreStartsWithAdsAndSlidesItsList()
	{
		Store();
		Run("wait 3");
		Assert.True(Logged("analytics: screen On Store Scene") && Logged("ad: sequence 4 shown"));
		// By three seconds the list has slid to (0, -0.11).
		Assert.Equal(0, At("~1 - Manual Scrollable Area").x, 3);
		Assert.Equal(-0.11f, At("~1 - Manual Scrollable Area").y, 3);
	}

	[Fact]
	public void UnpaidPurchasesUnlockNothing()
	{
		Store();
		// With MarketPays off, both purchases start but none completes. The girl stays locked, and
		// tapping her opens the store again.
		Run("tap girl Buy_Boy_Character", "tap noAds Buy_RemoveAds_ButtonClick");
		Assert.True(Logged("OnMarketPurchaseStarted: unlock_baby_girl") && Logged("OnMarketPurchaseStarted: remove_ads"));
		Assert.False(Logged("OnMarketPurchase:"));
		Host.Load(2);
		Run("wait 0.1", "tap girl GirlLogoPressed");
		Assert.True(Shown("lock"));
		Assert.True(Logged("ad: sequence 1 shown"));
		Assert.True(Logged("level 7 loads"));
	}

	[Fact]
	public void PaidPurchasesUnlockTheGirlAndRemoveAds()
	{
		Store(fromMenu: true);
		// MarketPays is set directly here rather than through Buy, so both taps below are paid.
		Runtime.MarketPays = true;
		Run("tap girl Buy_Boy_Character");
		Assert.False(PlayerPrefsX.GetBool(AppConstants.BOY_LOCKED));
		Host.Load(2);
		Run("wait 0.1", "tap girl GirlLogoPressed");
		Assert.False(Shown("lock"));
		Assert.Equal(1, GameManager.Instance.selected);

		Host.Load(7);
		Runtime.Log.Clear();
		Run("tap noAds Buy_RemoveAds_ButtonClick");
		Assert.False(PlayerPrefsX.GetBool(AppConstants.REMOVEADS_LOCKED));
		// Removing ads hides the banner at once, and the menu shows no ads afterwards.
		Assert.True(Logged("ad: banner hidden"));
		Host.Load(1);
		Run("wait 0.1");
		Assert.False(Logged("ad: sequence") || Logged("ad: banner shown"));
	}

	[Fact]
	public void BackReturnsWhereTheStoreWasOpenedFrom()
	{
		Store(fromMenu: true);
		Run("tap back BackButtonPressed");
		Assert.True(Logged("level 1 loads"));
		// Going back from the store clears isMainMenu.
		Assert.False(GameManager.Instance.isMainMenu);
		Store();
		Run("tap back BackButtonPressed");
		Assert.True(Logged("level 2 loads"));
	}
}

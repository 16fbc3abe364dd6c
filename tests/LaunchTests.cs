/*
 * Tests for level 0, the splash scene. It stores the first-launch lock flags, registers two store
 * goods in order, and loads the menu between 3.9 and 4.1 seconds. A later purchase must survive
 * further frames on the splash.
 */
using UnityEngine;
using Xunit;

public class LaunchTests : Play
{
	[Fact]
	public void SplashSetsFirstLaunchFlagsStartsStoreAndOpensMenuAfterFourSeconds()
	{
		Begin(0);
		Run("wait 3.9");
		Assert.True(PlayerPrefsX.GetBool(AppConstants.IS_ALREADY_ENTERED));
		Assert.True(PlayerPrefsX.GetBool(AppConstants.BOY_LOCKED));
		Assert.True(PlayerPrefsX.GetBool(AppConstants.REMOVEADS_LOCKED));
		Assert.Equal(new[] { "purchaseID:unlock_baby_girl", "purchaseID:remove_ads" }, Runtime.Log.FindAll(line => line.StartsWith("purchaseID:")));
		Assert.Equal(new[] { "unlock_baby_girl", "remove_ads" }, System.Array.ConvertAll(Soomla.SoomlaTest.goods, g => g.ItemId));
		Assert.NotEqual(1, Find("loading").transform.localScale.x);
		Assert.False(Logged("level 1 loads"));
		Run("wait 0.2");
		Assert.True(Logged("level 1 loads"));
	}

	[Fact]
	public void LaterLaunchLeavesStoredFlags()
	{
		Begin(0);
		Run("wait 0.1");
		// Buying clears BOY_LOCKED. The extra 0.1 seconds shows that the splash does not set it
		// back, while REMOVEADS_LOCKED stays set.
		Buy("girl Buy_Boy_Character", 0);
		Run("wait 0.1");
		Assert.False(PlayerPrefsX.GetBool(AppConstants.BOY_LOCKED));
		Assert.True(PlayerPrefsX.GetBool(AppConstants.REMOVEADS_LOCKED));
	}
}

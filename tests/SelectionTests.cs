/*
 * Tests for level 2, where the baby is chosen. Choice loads the scene with no baby selected and
 * can buy the girl first. The boy sets selected to 0 and the girl sets it to 1. Each choice
 * animates its own three balloons, and level 3 loads about three seconds later.
 */
using UnityEngine;
using Xunit;

public class SelectionTests : Play
{
	static bool Animating(string name)
	{
		return Find(name).GetComponent<Animator>().enabled;
	}

	static void Choice(bool boyLocked)
	{
		Begin(2, selected: -1);
		// In these tests, the "girl Buy_Boy_Character" purchase is what unlocks the girl.
		if (!boyLocked)
			Buy("girl Buy_Boy_Character", 2);
		Run("wait 0.1");
	}

	[Fact]
	public void ChoiceStartsWithAdsTheLockAndStillBalloons()
	{
		Choice(boyLocked: true);
		Assert.True(Logged("ad: sequence 1 shown") && Logged("analytics: screen on selection scene"));
		Assert.True(Shown("lock"));
		for (int i = 1; i <= 6; i++)
			Assert.False(Animating("balloon" + i));
		Choice(boyLocked: false);
		Assert.False(Shown("lock"));
	}

	[Fact]
	public void BoyIsChosenAndTheCheckUpFollowsThreeSecondsLater()
	{
		Choice(boyLocked: true);
		Run("tap boy BoyLogoPressed");
		Assert.Equal(0, GameManager.Instance.selected);
		Assert.True(Logged("sound: buttonSound plays"));
		// The boy animates balloons 4 to 6, and the girl animates balloons 1 to 3.
		Assert.True(Animating("balloon4") && Animating("balloon5") && Animating("balloon6"));
		Assert.False(Animating("balloon1"));
		// Level 3 must load between 2.8 and 3.1 seconds after the tap.
		Run("wait 2.8");
		Assert.False(Logged("level 3 loads"));
		Run("wait 0.3");
		Assert.True(Logged("level 3 loads"));
	}

	[Fact]
	public void LockedGirlOpensTheStoreAndUnlockedGirlIsChosen()
	{
		Choice(boyLocked: true);
		// A locked girl opens the store with no sound, and selected stays -1.
		Run("tap girl GirlLogoPressed");
		Assert.True(Logged("level 7 loads"));
		Assert.False(Logged("sound:"));
		Assert.Equal(-1, GameManager.Instance.selected);

		Choice(boyLocked: false);
		Run("tap girl GirlLogoPressed");
		Assert.Equal(1, GameManager.Instance.selected);
		Assert.True(Animating("balloon1") && Animating("balloon2") && Animating("balloon3"));
		Assert.False(Animating("balloon4"));
		Run("wait 3.1");
		Assert.True(Logged("level 3 loads"));
	}

	[Fact]
	public void BackGoesToTheMenu()
	{
		Choice(boyLocked: true);
		Run("tap back BackButtonPressed");
		Assert.True(Logged("level 1 loads"));
	}
}

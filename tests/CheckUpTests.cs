/*
 * Tests for level 3, the check-up. Its tools are enabled one at a time: mask, scope, bp, diaper,
 * bottle, then tissueBox. Step taps one tool and checks the pattern each tool shares: a black
 * sprite, a tick, the black overlay, and the checklist sliding to x 0 and back to 10. ToTheNose
 * replays the whole chain with waits long enough for each step, ending at the nose rub.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CheckUpTests : Play
{
	static tk2dSprite Sprite(string name)
	{
		return Find(name).GetComponent<tk2dSprite>();
	}

	/// <summary>
	/// Taps a tool and follows its step: the "_black" sprite from dummy's collection, its sound, its
	/// tick, black and the checklist at x 0; then the next tool enabled and the checklist back at 10.
	/// </summary>
	static void Step(string tool, string message, string sound, float toBlack, float toNext, string next)
	{
		// The checks run at toBlack + 1.6 seconds, and the next tool is checked toNext + 1.6
		// seconds after the tap. For the mask that is 10.3 and then 13.3 seconds.
		Run("tap " + tool + " " + message, "wait " + (toBlack + 1.6f));
		// The scope's black sprite is named "Stethoscope_black", not "scope_black".
		Assert.Equal(tool == "scope" ? "Stethoscope_black" : tool + "_black", Sprite(tool).SpriteName);
		// The black sprite must come from dummy's sprite collection.
		Assert.Same(Sprite("dummy").Collection, Sprite(tool).Collection);
		Assert.False(Enabled(tool) || Enabled(next));
		// A null sound skips the sound check; the diaper step has no sound.
		if (sound != null)
			Assert.True(Logged("sound: " + sound + " plays"));
		Assert.True(Shown(tool + "Tick") && Shown("black"));
		Assert.Equal(0, At("checklist").x, 3);
		Run("wait " + (toNext - toBlack));
		Assert.True(Enabled(next));
		Assert.False(Shown("black"));
		Assert.Equal(10, At("checklist").x, 3);
	}

	static void ToTheNose()
	{
		Begin(3);
		// Each wait here is at least that step's toNext from the test below: 12 ≥ 11.7 for the
		// mask and scope, 9 ≥ 8.5 for bp, 9 ≥ 8.2 for the diaper, and 9.5 ≥ 9 for the bottle. Each
		// next tool is therefore enabled before it is tapped.
		Run("wait 0.1", "tap mask MaskPressed", "wait 12", "tap scope ScopePressed", "wait 12", "tap bp BpPressed", "wait 9",
			"tap diaper DiaperPressed", "wait 9", "tap bottle BottlePressed", "wait 9.5", "tap tissueBox TissueBoxPressed");
	}

	[Fact]
	public void CheckUpStartsWithOnlyTheMaskToTapAndDressesTheChosenBaby()
	{
		Begin(3);
		Run("wait 0.1");
		Assert.True(Logged("ad: sequence 2 shown"));
		// The new diaper's sorting order depends on the baby: 5 for the boy and 3 for the girl.
		Assert.Equal(5, Find("newDiaper").renderer.sortingOrder);
		var hidden = new[] { "maskTick", "scopeTick", "bpTick", "diaperTick", "bottleTick", "tissueTick", "black", "pointer", "heart", "drop", "bottle", "tissueBox", "tissue" };
		Assert.All(hidden, name => Assert.False(Shown(name)));
		Assert.All(new[] { "scope", "bp", "diaper", "bottle", "tissueBox" }, name => Assert.False(Enabled(name)));
		Assert.True(Enabled("mask"));
		Assert.False(Find("particles").GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(20, Find("particles").renderer.sortingOrder);
		Assert.False(Find("bottle").GetComponent<Animator>().enabled);
		Assert.NotEqual(1, Find("heart").transform.localScale.x);
		Assert.Equal(new[] { "baby boy_bg", "boy", "baby boy_lip 1", "baby boy_left eye_1", "baby boy_right_ eye_1", "baby boy_shirt" },
			new[] { "bg", "body", "lips", "leftEye", "rightEye", "shirt" }.Select(name => Sprite(name).SpriteName));

		Girl(3);
		Run("wait 0.1");
		Assert.Equal(3, Find("newDiaper").renderer.sortingOrder);
		Assert.Equal(new[] { "baby girl_bg", "baby girl", "baby girl_lips_1", "baby girl_left_eye 1", "baby girl_right_eye 1", "baby girl_cloth" },
			new[] { "bg", "body", "lips", "leftEye", "rightEye", "shirt" }.Select(name => Sprite(name).SpriteName));
	}

	[Fact]
	public void StepsRunInOrderAndTheBottleFeedsTheBaby()
	{
		Begin(3);
		// Tapping later tools first does nothing: the scope has no sprite yet and the tissue stays
		// hidden.
		Run("wait 0.1", "tap scope ScopePressed", "tap tissueBox TissueBoxPressed");
		Assert.Null(Sprite("scope").SpriteName);
		Assert.False(Shown("tissue"));
		Step("mask", "MaskPressed", "oxygenSound", 8.7f, 11.7f, "scope");
		Step("scope", "ScopePressed", "heartBeatSound", 8.7f, 11.7f, "bp");
		Step("bp", "BpPressed", "scopeSound", 6.5f, 8.5f, "diaper");
		Step("diaper", "DiaperPressed", null, 5.2f, 8.2f, "bottle");
		Assert.All(new[] { "scope", "bp", "mask", "diaper" }, name => Assert.False(Shown(name)));
		Assert.True(Shown("bottle") && Shown("tissueBox"));

		// The drop shows while the bottle and lips colliders overlap and hides when the lips
		// collider moves to (5, 5). The lips are put back before the bottle step.
		Run("place bottleCollider 0 0", "place lipsCollider 0 0.5");
		Assert.True(Shown("drop"));
		Run("place lipsCollider 5 5");
		Assert.False(Shown("drop"));
		Run("place lipsCollider 0 0.5");
		Step("bottle", "BottlePressed", "dropSound", 6f, 9f, "tissueBox");
		Assert.All(new[] { "lips", "leftEye", "rightEye" }, name => Assert.False(Find(name).GetComponent<tk2dSpriteAnimator>().enabled));
		// After feeding, moving the lips away leaves the drop shown, the reverse of before.
		Run("place lipsCollider 5 5");
		Assert.True(Shown("drop"));

		Run("tap tissueBox TissueBoxPressed");
		Assert.True(Shown("tissue") && Shown("pointer"));
		Assert.False(Shown("tissueBox"));
	}

	[Fact]
	public void RubbingTheNoseFadesItThenTheCheckUpEnds()
	{
		ToTheNose();
		// One second of rubbing on the nose drops its alpha to 0.85. Moving the tissue off to (6,
		// 6) holds that alpha and stops the rub sound.
		Run("place noseCollider 3 3", "drag tissue 3 3", "wait 1");
		Assert.Equal(0.85f, Sprite("nose").color.a, 3);
		Assert.True(Find("rubSound").GetComponent<AudioSource>().isPlaying);
		Run("drag tissue 6 6", "wait 1");
		Assert.Equal(0.85f, Sprite("nose").color.a, 3);
		Assert.False(Find("rubSound").GetComponent<AudioSource>().isPlaying);

		Run("drag tissue 3 3", "wait 5");
		Assert.True(Sprite("nose").color.a <= 0.1f);
		Assert.Equal(2.309216f, At("tissue").x, 4);
		Assert.Equal(-1.647617f, At("tissue").y, 4);
		Assert.Null(Find("tissue").GetComponent<Drag>());
		Assert.False(Shown("pointer"));
		Assert.True(Shown("black") && Shown("tissueTick"));
		Run("release", "wait 3");
		Assert.Equal(2.309216f, At("tissue").x, 4);
		Assert.True(At("checklist").x < 2);
		// The particles must play exactly once, and level 4 must load between 3 and 5 seconds
		// after the release.
		Assert.Single(Runtime.Log, line => line == "particles: particles play");
		Assert.False(Logged("level 4 loads"));
		Run("wait 2");
		Assert.True(Logged("level 4 loads"));
	}

	[Fact]
	public void BackGoesToTheChoice()
	{
		Begin(3);
		Run("wait 0.1", "tap back BackButtonPressed");
		Assert.True(Logged("sound: buttonSound plays") && Logged("level 2 loads"));
	}
}

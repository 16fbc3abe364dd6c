/*
 * Tests for level 4, where the baby's bottle is made, and for the return to level 4 after the
 * level 5 mixing mini-game. Each test starts with Begin or Girl, then sends commands, then checks
 * sprites, positions and the shared log. BackFromMixing pours a recipe and waits out the stirring,
 * so the lotion steps can run on level 4 with the mini-game finished. Lotion repeats the lotion
 * commands for the girl. GameManager.Instance is shared by every scene and is reset by each Begin.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BottleTests : Play
{
	/// <summary>The mini-game for the recipe, then back on level 4 with it finished.</summary>
	static void BackFromMixing(params int[] bottles)
	{
		// The caller must already be on level 5, and the bottles must be the baby's recipe: 2, 4
		// and 5 for the boy, and 1 to 4 for the girl.
		Pour(bottles);
		// The 11.2 seconds match the stirring timeline in MixingTests: 3 + 1.6 + 0.5 + 1 + 2 + 3.1
		// = 11.2, after which level 4 loads. The extra 0.1 lets level 4 run its first frame.
		Run("tap spoon SpoonPressed", "wait 11.2", "wait 0.1");
		// Clearing the log matters because Begin(5) already logged "level 5 loads". Without it,
		// the check that BottlePressed no longer loads level 5 would pass or fail on the old line.
		Runtime.Log.Clear();
	}

	/// <summary>Both taps on the bottle, the drop on the puff, then the puff rubbed on both patches.</summary>
	static void Lotion()
	{
		// The waits follow the checks in the lotion test. The puff appears between 0.9 and 1.1
		// seconds after the first tap, the pointers appear 1.1 seconds after the drop, and each
		// patch needs about 6.2 seconds of rubbing.
		Run("tap portionBottle2 Bottle2Pressed", "wait 1.1", "tap portionBottle2 Bottle2Pressed",
			"place portionCollider 1 1", "place dropCollider 1 1", "wait 1.1",
			"place rednessCollider1 2 2", "drag puff 2 2", "wait 6.2", "place rednessCollider2 -2 2", "drag puff -2 2", "wait 6.2");
	}

	[Fact]
	public void BottleSceneStartsWithOnlyTheNapkin()
	{
		GameManager.Instance.count = 3;
		Begin(4);
		Run("wait 0.1");
		Assert.True(Enabled("napkin"));
		// An x scale other than 1 only shows that the napkin is scaled at start. The exact value
		// is not checked.
		Assert.NotEqual(1, Find("napkin").transform.localScale.x);
		Assert.All(new[] { "cap", "jug", "milk", "feeder", "portionBottle2" }, name => Assert.False(Enabled(name)));
		var hidden = new[] { "napkin2", "cap2", "jug2", "milk2", "feeder2", "puff", "portionBottle2", "drop", "pointer", "pointer2", "water", "waterAndmilk" };
		Assert.All(hidden, name => Assert.False(Shown(name)));
		Assert.False(Find("glowParticle1").GetComponent<ParticleSystem>().isPlaying || Find("glowParticle2").GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(0, GameManager.Instance.count);
	}

	[Fact]
	public void BottleIsMadeStepByStepThenTheMiniGameOpens()
	{
		Begin(4);
		// The cap is tapped before the napkin to show that the order is enforced: the early tap
		// leaves cap2 hidden.
		Run("wait 0.1", "tap cap CapPressed", "tap napkin NapkinPressed", "wait 1.3");
		Assert.False(Shown("cap2"));
		Assert.True(Shown("napkin2") && Enabled("cap"));
		Run("tap cap CapPressed", "wait 1");
		Assert.True(Shown("cap2") && Enabled("jug"));
		Run("tap jug JugPressed", "wait 2");
		Assert.True(Shown("water") && Logged("sound: pouringSound plays"));
		Run("wait 3");
		Assert.Equal("jug_black", Find("jug").GetComponent<tk2dSprite>().SpriteName);
		Assert.True(Enabled("milk"));
		Run("tap milk MilkPressed");
		Assert.True(Shown("waterAndmilk"));
		Run("wait 3");
		Assert.Equal("milk_black", Find("milk").GetComponent<tk2dSprite>().SpriteName);
		Assert.True(Enabled("feeder"));
		Run("tap feeder FeederPressed");
		Assert.True(Shown("cap"));
		Assert.False(Shown("cap2"));
		// The bottle is moved to x 5 before the second feeder tap. It stays there at 1.9 seconds
		// and is back near x 0, to one decimal, 10 seconds later.
		Run("wait 1", "place portionBottle 5 0", "tap feeder FeederPressed");
		Assert.Equal("mouth", Find("lips").GetComponent<tk2dSprite>().SpriteName);
		Assert.True(Shown("feeder2"));
		Run("wait 1.9");
		Assert.Equal(5, At("portionBottle").x);
		Run("wait 10");
		Assert.Equal(0, At("portionBottle").x, 1);
		Assert.False(Shown("jug") || Shown("milk") || Shown("feeder2"));

		// The scene load must land between 0.9 and 1.1 seconds after the tap.
		Run("tap portionBottle BottlePressed", "wait 0.9");
		Assert.False(Logged("level 5 loads"));
		Run("wait 0.2");
		Assert.True(Logged("level 5 loads"));
	}

	[Fact]
	public void BackFromTheMiniGameTheLotionClearsTheRednessThenTheFinishOpens()
	{
		Begin(5);
		BackFromMixing(2, 4, 5);
		Assert.All(new[] { "cap", "jug", "milk", "feeder", "napkin", "portionBottle" }, name => Assert.False(Shown(name)));
		Assert.True(Shown("portionBottle2") && Enabled("portionBottle2"));
		Assert.NotEqual(1, Find("portionBottle2").transform.localScale.x);
		// BottlePressed is sent straight to the scene rather than tapped. Once the mini-game is
		// finished, it must not start level 5 again.
		Run("send BottlePressed", "wait 1.1");
		Assert.False(Logged("level 5 loads"));

		Run("tap portionBottle2 Bottle2Pressed", "wait 0.9");
		Assert.False(Shown("puff"));
		Run("wait 0.2");
		Assert.True(Shown("puff"));
		// The second tap disables the bottle and starts its Animator. Placing the drop collider
		// over the portion collider then plays the drop.
		Run("tap portionBottle2 Bottle2Pressed");
		Assert.False(Enabled("portionBottle2"));
		Assert.True(Find("portionBottle2").GetComponent<Animator>().enabled);
		Run("place portionCollider 1 1", "place dropCollider 1 1");
		Assert.True(Logged("sound: dropSound plays") && Shown("drop") && Find("drop").GetComponent<Animator>().enabled);
		// The puff has no Drag until the drop ends 1.1 seconds later. This keeps it from being
		// rubbed early.
		Assert.Null(Find("puff").GetComponent<Drag>());
		Run("wait 1.1");
		Assert.Equal("bottle", Find("portionBottle2").GetComponent<tk2dSprite>().SpriteName);
		Assert.True(Shown("pointer") && Shown("pointer2"));
		Assert.NotNull(Find("puff").GetComponent<Drag>());

		// The redness collider is placed where the puff is dragged, so the puff overlaps it. After
		// 6.2 seconds the redness alpha is below 0.1.
		Run("place rednessCollider1 2 2", "drag puff 2 2", "wait 6.2");
		Assert.True(Find("redness1").GetComponent<tk2dSprite>().color.a < 0.1f);
		Assert.True(Logged("sound: rubSound plays"));
		Assert.False(Shown("pointer2"));
		Assert.True(Shown("pointer"));
		// Assert.Single fails if the glow plays twice, so continued rubbing must not start it
		// again.
		Assert.Single(Runtime.Log, line => line == "particles: glowParticle1 play");
		Run("place rednessCollider2 -2 2", "drag puff -2 2", "wait 6.2");
		Assert.False(Shown("pointer"));
		Assert.Single(Runtime.Log, line => line == "particles: glowParticle2 play");
		// After the second patch, the puff ends at this fixed spot (checked to four decimals) and
		// loses Drag.
		Assert.Equal(1.842013f, At("puff").x, 4);
		Assert.Equal(-3.487532f, At("puff").y, 4);
		Assert.Null(Find("puff").GetComponent<Drag>());
		Assert.Equal("baby boy_lip 3", Find("lips").GetComponent<tk2dSprite>().SpriteName);
		Assert.All(new[] { "lips", "leftEye", "rightEye" }, name => Assert.False(Find(name).GetComponent<tk2dSpriteAnimator>().enabled));
		// Level 6 must load between 3.5 and 4.1 seconds after the second patch.
		Run("wait 3.5");
		Assert.False(Logged("level 6 loads"));
		Run("wait 0.6");
		Assert.True(Logged("level 6 loads"));
	}

	[Fact]
	public void GirlsRecipeAndLotionEndWithHerLips()
	{
		// For the girl, the recipe is four bottles and only the final lips sprite name differs
		// from the boy's.
		Girl(5);
		BackFromMixing(1, 2, 3, 4);
		Lotion();
		Assert.Equal("baby girl_lips_3", Find("lips").GetComponent<tk2dSprite>().SpriteName);
	}

	[Fact]
	public void BackGoesToTheCheckUp()
	{
		Begin(4);
		Run("wait 0.1", "tap back BackButtonPressed");
		Assert.True(Logged("level 3 loads"));
	}
}

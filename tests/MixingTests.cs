/*
 * Tests for level 5, the mixing mini-game. The chosen baby's recipe picks the sample sprite and
 * which bottles get Drag. Dragging a recipe bottle onto the container pours it once. After the
 * last pour the spoon is enabled, and stirring runs a timed sequence that sets isMiniGameFinished
 * and loads level 4.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MixingTests : Play
{
	static bool Draggable(int bottle)
	{
		return Find("bottle" + bottle).GetComponent<Drag>() != null;
	}

	[Fact]
	public void RecipeDecidesTheSampleAndWhichBottlesMove()
	{
		Begin(5);
		// Bottle 1 is not in the boy's recipe, so dragging and releasing it leaves it at x 0.
		Run("wait 0.1", "drag bottle1 3 3", "release");
		Assert.Equal("Untitled-2_0001_3", Find("sample").GetComponent<tk2dSprite>().SpriteName);
		// The recipes are bottles 2, 4 and 5 for the boy, and bottles 1 to 4 for the girl.
		Assert.Equal(new[] { false, true, false, true, true }, Enumerable.Range(1, 5).Select(Draggable));
		Assert.Equal(0, At("bottle1").x);
		Assert.False(Enabled("spoon"));
		var hidden = new[] { "bottle1Drop", "bottle2Drop", "bottle3Drop", "bottle4Drop", "bottle5Drop", "drop", "water2", "water2Front", "waterWhirl", "waterWhirl2", "spoon2", "spoon3", "portion" };
		Assert.All(hidden, name => Assert.False(Shown(name)));
		var still = new[] { "spoon", "spoon2", "drop", "water1", "bottle1", "bottle3", "bottle5", "bottle2Drop" };
		Assert.All(still, name => Assert.False(Find(name).GetComponent<Animator>().enabled));

		Girl(5);
		Run("wait 0.1");
		Assert.Equal("sample 2", Find("sample").GetComponent<tk2dSprite>().SpriteName);
		Assert.Equal(new[] { true, true, true, true, false }, Enumerable.Range(1, 5).Select(Draggable));
	}

	[Fact]
	public void EachRecipeBottlePoursOnceAndThenTheSpoonIsOffered()
	{
		Begin(5);
		// The container collider is placed first, then the bottle and its collider are moved onto
		// it. The overlap starts the pour and removes Drag right away.
		Run("wait 0.1", "place containerCollider 0 -2", "drag bottle2 0 -2", "place bottle2Collider 0 -2");
		Assert.False(Draggable(2));
		Assert.True(Find("bottle2").GetComponent<Animator>().enabled);
		Assert.False(Shown("bottle2Cork") || Shown("bottle2Drop"));
		// The drop shows at 1.3 seconds. The drop sound and cork follow by 3.1 seconds, and the
		// bottle rests at a fixed spot.
		Run("wait 1.3");
		Assert.True(Shown("bottle2Drop") && Find("bottle2Drop").GetComponent<Animator>().enabled);
		Assert.False(Logged("sound: dropSound plays"));
		Run("wait 1.8");
		Assert.True(Logged("sound: dropSound plays") && Shown("bottle2Cork"));
		Assert.Equal(0.7540212f, At("bottle2").x, 4);
		Assert.Equal(0.1f, At("bottle2").y, 4);
		// Moving the collider off and back does not pour again, and the cork stays shown.
		Run("place bottle2Collider 5 5", "place bottle2Collider 0 -2", "wait 0.5");
		Assert.True(Shown("bottle2Cork"));

		Run("drag bottle4 0 -2", "place bottle4Collider 0 -2", "wait 3.2");
		Assert.False(Enabled("spoon"));
		// The spoon is enabled between 0.8 and 1.0 seconds after the last recipe bottle is placed.
		Run("drag bottle5 0 -2", "place bottle5Collider 0 -2", "wait 0.8");
		Assert.False(Enabled("spoon"));
		Run("wait 0.2");
		Assert.True(Enabled("spoon"));
		Assert.NotEqual(1, Find("spoon").transform.localScale.x);
	}

	[Fact]
	public void StirringFinishesTheMiniGameAndGoesBackToTheBottle()
	{
		Begin(5);
		Pour(2, 4, 5);
		Run("tap spoon SpoonPressed");
		Assert.False(Enabled("spoon"));
		Assert.True(Shown("waterWhirl") && Find("water1").GetComponent<Animator>().enabled);
		// The stirring timeline is: the bottle reaches x 2 and spoon2 starts at 4.6 seconds.
		// Spoon3 follows 0.5 seconds later, the portion shows 1 second after that, and the spoon
		// sprite changes 2 seconds later. The flag and level 4 load follow after 3.1 more seconds,
		// 11.2 seconds in all.
		Run("wait 3", "wait 1.6");
		Assert.Equal(2, At("bottle").x, 3);
		Assert.True(Shown("spoon2") && Find("spoon2").GetComponent<Animator>().enabled);
		Assert.False(Shown("spoon") || Shown("waterWhirl"));
		Run("wait 0.5");
		Assert.True(Logged("spoon2 animation completed"));
		Assert.True(Shown("spoon3") && Find("spoon3").GetComponent<tk2dSpriteAnimator>().Playing && Find("spoon3").GetComponent<tk2dSpriteAnimator>().enabled);
		Assert.False(Shown("spoon2") || Shown("portion"));
		Run("wait 1");
		Assert.True(Shown("portion"));
		Run("wait 2");
		Assert.Equal("spoon 1 new", Find("spoon3").GetComponent<tk2dSprite>().SpriteName);
		Assert.True(Logged("sound: pouringSound plays"));
		Assert.False(GameManager.Instance.isMiniGameFinished);
		Run("wait 3.1");
		Assert.True(GameManager.Instance.isMiniGameFinished);
		Assert.True(Logged("level 4 loads"));
	}
}

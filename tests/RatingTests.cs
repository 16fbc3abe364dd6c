/*
 * Tests for the rating dialog on the menu and finish scenes. Visit loads a level, parks the dialog
 * at y -10, and waits 2.5 seconds; a dialog that slides in ends at y 0. The stored "RatingDialogs"
 * flag stops the slide, and rate and email slide the dialog out along x.
 */
using UnityEngine;
using Xunit;

public class RatingTests : Play
{
	static void Visit(int level)
	{
		Host.Load(level);
		Run("place RatingDialog 0 -10", "wait 2.5");
	}

	[Fact]
	public void MenuSlidesTheDialogInFromTheSecondVisitUntilRated()
	{
		Begin(1);
		// Begin has already loaded the menu once. This first Visit leaves the dialog at y -10, and
		// the next one slides it to 0.
		Visit(1);
		Assert.Equal(-10, At("RatingDialog").y, 3);
		Visit(1);
		Assert.Equal(0, At("RatingDialog").y, 3);
		Run("tap rate rateUs");
		Visit(1);
		Assert.Equal(-10, At("RatingDialog").y, 3);
	}

	[Fact]
	public void FinishSlidesTheDialogInUnlessRated()
	{
		Begin(6);
		Visit(6);
		Assert.Equal(0, At("RatingDialog").y, 3);
		// Storing "RatingDialogs" stops the dialog sliding in on the finish scene.
		PlayerPrefsX.SetBool("RatingDialogs", true);
		Visit(6);
		Assert.Equal(-10, At("RatingDialog").y, 3);
	}

	[Fact]
	public void RateUsSlidesOutStoresTheRatingAndOpensTheStorePage()
	{
		Begin(1);
		// Rating moves only x, to -10, leaving y at 2. It also stores the flag and the
		// "RatingDate" key.
		Run("place RatingDialog 0 2", "tap rate rateUs", "wait 1");
		Assert.Equal(-10, At("RatingDialog").x, 3);
		Assert.Equal(2, At("RatingDialog").y, 3);
		Assert.True(PlayerPrefsX.GetBool("RatingDialogs"));
		Assert.True(PlayerPrefs.HasKey("RatingDate"));
		Assert.True(Logged("opens https://play.google.com/store/apps/details?id="));
	}

	[Fact]
	public void SendEmailSlidesOutAndOpensAMailWithEscapedSubject()
	{
		Begin(1);
		Run("tap email SendEmail", "wait 1");
		Assert.Equal(-10, At("RatingDialog").x, 3);
		// The mailto text is percent-escaped, with %3A for the colon and %20 for spaces, so it
		// holds no raw spaces or plus signs.
		string mail = Runtime.Log.Find(line => line.StartsWith("opens mailto:")).Substring("opens ".Length);
		Assert.Contains("?subject=Feeback%3A%20", mail);
		Assert.Contains("%20%7C%20v1.0%20%7C%20Android&body=", mail);
		Assert.DoesNotContain("+", mail);
		Assert.DoesNotContain(" ", mail);
	}

	[Fact]
	public void DestroyDialogRemovesIt()
	{
		Begin(1);
		var dialog = Find("RatingDialog");
		Run("tap close destroyDialog");
		Assert.DoesNotContain(dialog, Runtime.Objects);
	}
}

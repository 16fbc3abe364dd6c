/*
 * Tests for level 6, the finish scene. They cover the laugh and mom sprite for the chosen baby,
 * the screenshot capture, the Facebook photo post, the buttons that leave the scene, and
 * FSCMainScript.AddMask. Capture and sharing run in two parts: the button tap, then a message sent
 * back to the scene, which the tests send by hand. Several tests set
 * GameManager.Instance.isMiniGameFinished to check that leaving clears it.
 */
using UnityEngine;
using Xunit;

public class FinishTests : Play
{
	static bool ButtonsShown()
	{
		return Find("Buttons").activeSelf;
	}

	[Fact]
	public void FinishLaughsShowsTheMomAndHidesTheExitDialog()
	{
		Begin(6);
		Run("wait 5");
		Assert.True(Find("boyLaugh").GetComponent<AudioSource>().isPlaying);
		Assert.False(Find("girlLaugh").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("baby boy_mom", Find("mom").GetComponent<tk2dSprite>().SpriteName);
		// The "good job" sign ends at y 4, checked to one decimal.
		Assert.Equal(4, At("goodJob").y, 1);
		// AdSequence.NewScene is cast to int because the ad log line prints the number.
		Assert.True(Logged("ad: sequence " + (int)AdSequence.NewScene + " shown") && Logged("LOAD ECLIPSE JAR FILE"));
		Assert.All(new[] { "blackSheet", "exitDialog", "no", "yes" }, name => Assert.False(Shown(name)));
		Assert.False(Enabled("no") || Enabled("yes"));

		Girl(6);
		Run("wait 0.1");
		Assert.True(Find("girlLaugh").GetComponent<AudioSource>().isPlaying);
		Assert.False(Find("boyLaugh").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("baby girl_mom", Find("mom").GetComponent<tk2dSprite>().SpriteName);
	}

	[Fact]
	public void CaptureSavesTheScreenshotThroughThePlugIn()
	{
		Begin(6);
		// The Buttons object stays hidden from the tap until the scene receives screenShotCapture.
		// Then the photo is saved under Application.persistentDataPath and a toast is shown.
		Run("wait 0.1", "tap capture CaptureButtonUp");
		Assert.False(ButtonsShown());
		Assert.True(Logged("plug-in: showProgressDialog()") && Logged("screenshot captured as screenshot.png") && Logged("analytics: screen Capture button click"));
		Run("send screenShotCapture");
		Assert.True(Logged("plug-in: savePhoto(" + Application.persistentDataPath + ")"));
		Assert.True(Logged("plug-in: showToast(Wallpaper personalized successfully !)"));
		Assert.True(ButtonsShown());
	}

	[Fact]
	public void FacebookSharesAPictureOfTheScreen()
	{
		Begin(6);
		Run("wait 0.1", "tap facebook FacebookButtonUp");
		Assert.True(Logged("plug-in: isNetworkOnline()") && Logged("analytics: screen facebook button click"));
		// The tap only checks the network; nothing Facebook-related is logged until CallFBInit is
		// sent.
		Assert.False(Logged("facebook:"));
		Run("send CallFBInit");
		// The byte count is worked out by encoding a screen-sized RGB24 texture without mipmaps.
		// The posted image's size in the log must equal it.
		int png = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false).EncodeToPNG().Length;
		string[] expected =
		{
			"button are hidden", "facebook: the stand-in user logs in with email,publish_actions", "plug-in: showWaitDialog()", "btn visible",
			"plug-in: hideWaitDialog()", "facebook: logged out",
			"Success Response:\nPOST me/photos received image=InteractiveConsole.png (" + png + " bytes); message=" + AppConstants.FACEBOOK_TEXT,
			"plug-in: showToast(Photo posted successfully !)", "analytics: screen posted successfuly",
		};
		// Every expected line must appear after the init line. A missing line gives IndexOf -1 and
		// fails the check.
		int at = Runtime.Log.IndexOf("FB.Init completed: Is user logged in? False");
		Assert.All(expected, line => Assert.True(Runtime.Log.IndexOf(line) > at, line));
		Assert.True(ButtonsShown());
		Assert.False(FB.IsLoggedIn);
	}

	[Fact]
	public void ButtonsLeaveForTheirLevelsAndClearTheMiniGame()
	{
		// Home goes to level 1 and back goes to level 4. Both must clear isMiniGameFinished.
		foreach (var (button, level) in new[] { ("home HomeButtonPressed", 1), ("back BackButtonPressed", 4) })
		{
			Begin(6);
			GameManager.Instance.isMiniGameFinished = true;
			Run("wait 0.1", "tap " + button);
			Assert.True(Logged("level " + level + " loads"));
			Assert.False(GameManager.Instance.isMiniGameFinished);
		}

		Begin(6);
		GameManager.Instance.isMiniGameFinished = true;
		// Replay is tapped twice to show that a second tap leaves the exit dialog open.
		Run("wait 0.1", "tap replay ReplayButtonPressed", "tap replay ReplayButtonPressed");
		Assert.All(new[] { "blackSheet", "exitDialog", "no", "yes" }, name => Assert.True(Shown(name)));
		Assert.True(Enabled("no") && Enabled("yes"));
		Run("tap no exitNo");
		Assert.False(Shown("exitDialog") || Enabled("yes"));
		// The dialog reopens with replay, and yes goes to level 2, also clearing the flag.
		Run("tap replay ReplayButtonPressed", "tap yes exitYes");
		Assert.True(Logged("level 2 loads"));
		Assert.False(GameManager.Instance.isMiniGameFinished);
	}

	[Fact]
	public void AddMaskCopiesTheMaskOnlyInsideItsRectangle()
	{
		Begin(6);
		Run("wait 0.1");
		var finish = Find("FSCMainScript").GetComponent<FSCMainScript>();
		// The points (5, 0) and (0, -3) fall outside the mask rectangle, so nothing is copied and
		// EatSound stays silent.
		finish.AddMask(5, 0);
		finish.AddMask(0, -3);
		Assert.DoesNotContain(Runtime.Objects, o => o.name == "DepthMask(Clone)");
		Assert.False(Find("EatSound").audio.isPlaying);
		// The points (1, 2) and (-1, 3) fall inside, so there are two copies, the first at (1, 2).
		// EatSound is logged only once for both.
		finish.AddMask(1, 2);
		finish.AddMask(-1, 3);
		var copies = Runtime.Objects.FindAll(o => o.name == "DepthMask(Clone)");
		Assert.Equal(2, copies.Count);
		Assert.Equal(1, copies[0].transform.position.x);
		Assert.Equal(2, copies[0].transform.position.y);
		Assert.Single(Runtime.Log, line => line == "sound: EatSound plays");
	}
}

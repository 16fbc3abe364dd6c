/*
 * Calls public members directly rather than through scene commands. AdsHandler runs with its unit
 * and alert ids set by the test, BlinkEffect runs on a new object, and PlayerPrefsX's defaults are
 * checked. Ads loads the menu so the shared handler exists, then clears the log so the ordered
 * checks start at index 0.
 */
using UnityEngine;
using Xunit;

public class PublicCallsTests : Play
{
	static AdsHandler Ads()
	{
		Begin(1);
		var ads = AdsHandler.Instance;
		// The test sets the ids itself so they appear in the log lines checked below.
		ads.lcGPAdmobBanner = "banner-unit";
		ads.lcGPAdmobIntstl = "interstitial-unit";
		ads.lcGPLbAlert = "alert-id";
		ads.lcGPLbIntstl = "leadbolt-id";
		Runtime.Log.Clear();
		return ads;
	}

	[Fact]
	public void AdsHandlerShowsBannerAndInterstitials()
	{
		var ads = Ads();
		ads.InitializeAdmobBanner();
		// Creating the banner logs three lines in order: made at the top, loading, then hidden.
		Assert.Equal(new[] { "admob: banner banner-unit made at the Top", "admob: banner banner-unit loads", "admob: banner banner-unit hidden" }, Runtime.Log.GetRange(0, 3));
		ads.VisibleAdmob();
		ads.HideAdmob();
		Assert.Equal(new[] { "admob: banner banner-unit shown", "admob: banner banner-unit hidden" }, Runtime.Log.GetRange(3, 2));
		ads.InitializeAdmobInterstitial();
		ads.ShowAdmobInterstitial();
		ads.ShowHeyzApp();
		Assert.Equal(new[] { "admob: interstitial interstitial-unit loads", "admob: interstitial interstitial-unit shown", "heyzap: interstitial default shown" }, Runtime.Log.GetRange(5, 3));
	}

	[Fact]
	public void AdsHandlerCallsThePlugIn()
	{
		var ads = Ads();
		ads.ShowLeadboltAlert();
		ads.ShowLeadboltInterstitial();
		ads.CheckInstalledApp("com.example.other");
		Assert.True(Logged("plug-in: showAlert(alert-id)") && Logged("plug-in: showLeadBoltInterstitial(leadbolt-id)") && Logged("plug-in: CheckInstalledApp(com.example.other)"));
	}

	[Fact]
	public void AdsHandlerTracksScreensAndEventsAndOpensMoreGames()
	{
		var ads = Ads();
		// The tracker must be assigned before InitializeAds, whose session start is the first log
		// line.
		ads.lcGoogleAnalytics = new GoogleAnalyticsV3();
		ads.InitializeAds();
		ads.LogScreenGoogleAnalytic("menu");
		ads.LogEventGoogleAnalytic("play");
		ads.EndGoogleAnalyticSession();
		ads.LoadPlumMoreFun();
		ads.LoadZalvozoMoreFun();
		ads.LoadBrivabexMoreFun();
		// The whole log is compared, so any extra line fails the test.
		Assert.Equal(new[]
		{
			"analytics tracker: session starts", "analytics tracker: screen menu", "analytics tracker: " + Fields.SCREEN_NAME + " set to menu",
			"analytics tracker: event category ButtonTap, action play", "analytics tracker: disposed",
			"opens https://play.google.com/store/apps/developer?id=Example+Studio",
			"opens https://play.google.com/store/apps/developer?id=Sample+Studio",
			"opens https://play.google.com/store/apps/developer?id=Demo+Studio",
		}, Runtime.Log);
	}

	[Fact]
	public void BlinkEffectTogglesAlphaUntilItsObjectIsDestroyed()
	{
		Begin(1);
		var star = new GameObject("star");
		star.AddComponent<BlinkEffect>();
		// Adding BlinkEffect leaves a tk2dSprite on the object. Its alpha flips every frame,
		// reading 0, 1, 0, 1.
		var sprite = star.GetComponent<tk2dSprite>();
		var alphas = new float[4];
		for (int i = 0; i < alphas.Length; i++)
		{
			Runtime.Frame();
			alphas[i] = sprite.color.a;
		}
		Assert.Equal(new[] { 0f, 1f, 0f, 1f }, alphas);
		// After one frame past Destroy, the alpha stops changing.
		Object.Destroy(star);
		Runtime.Frame();
		float last = sprite.color.a;
		Run("wait 0.2");
		Assert.Equal(last, sprite.color.a);
	}

	[Fact]
	public void PlayerPrefsXGivesTheDefaultOnlyForAMissingKey()
	{
		Begin(1);
		// A missing key returns the given default.
		Assert.True(PlayerPrefsX.GetBool("never", true));
		Assert.False(PlayerPrefsX.GetBool("never", false));
		PlayerPrefsX.SetBool("stored", true);
		Assert.True(PlayerPrefsX.GetBool("stored", false));
		// The key holds 2, so it exists and reads false even with a default of true.
		PlayerPrefs.SetInt("stored", 2);
		Assert.False(PlayerPrefsX.GetBool("stored", true));
	}
}

/*
 * A lazily created singleton puts the game's ad, analytics and native Android calls behind one
 * object, and scenes reach it through Instance. The Admob banner and interstitial are built from
 * the Google Play ids in the public string fields. They are kept in fields so that later Show and
 * Hide calls act on the same objects. Methods that call into Java run loadAndroidNative first, and
 * it refreshes obj. Analytics calls all go through lcGoogleAnalytics, which must be assigned
 * before InitializeAds or any logging method runs.
 */
using UnityEngine;

using GoogleMobileAds.Api;

public class AdsHandler
{
		
	//PRIVATE VARIABLES
	private static AdsHandler instance;
	//HEYZAP AD VARIABLES
	public int ShowAdCounter = 0;
	public bool FirstTimeFlag = false; 
	public string lcHeyzapAndAdmobScene;
	public string lcCbAndLBIntstlScene;
	public string lcLeadboltAlertScene;

	//init var for iOS id's
		public string lcIPAdmobBanner;
		/// <summary>
		/// None of the methods in this class read the lcIP fields; the Admob and native calls below
		/// use the lcGP ones.
		/// </summary>
		public string lcIPAdmobIntstl; 
		public string lcIPCbAppId;  
		public string lcIPCbSigId; 
		public string lcIPLbAlert;
		public string lcIPLbIntstl;
		public string lcIPFlurry;

		//init var for GP id's
		public string lcGPAdmobBanner;  
		public string lcGPAdmobIntstl; 
		public string lcGPCbAppId; 
		public string lcGPCbAppSig; 
		public string lcGPLbAlert; 
		public string lcGPLbIntstl; 
		public string lcGPFlurry; 
		public string lcHeyzapPubId; 
	
		public GoogleAnalyticsV3 lcGoogleAnalytics; 
	
		public bool StoreSceneAdsShuffle;

		public bool FirstSceneAdsShuffle;			
		public bool FirstSceneAdsFlag;				

		public bool LastSceneAdsShuffle;
		public bool LastSceneAdsFlag;
	
		public bool HeyzapAdsFlag;
		public bool AdmobAdsFlag = true;
	
		// admob ad view
		private BannerView banner;
	
		/// <summary>
		/// Stays null until InitializeAdmobInterstitial runs, and ShowAdmobInterstitial depends on
		/// that.
		/// </summary>
		public InterstitialAd interstitial;
		public AndroidJavaClass adTest;
		public AndroidJavaObject _adTestObj;
		/// <summary>
		/// Reset by every loadAndroidNative call. FSCMainScript calls obj.Call directly, right
		/// after calling loadAndroidNative itself.
		/// </summary>
		public AndroidJavaObject obj;
	
			/// <summary>
			/// The constructor is private, so Instance is the only way to get this object.
			/// </summary>
			private AdsHandler () {

			}

			public static AdsHandler Instance
			{
				get
				{ 
					// Built on first access and then reused, so every caller shares the same ad
					// objects and ids.
					if (instance == null)
					{
						instance = new AdsHandler();
					
					}
				return instance;
				}
			} 

			void Start () {
			
			}
			
			void Update () {
			
			}
	
			public void InitializeAds ()
			{
				// Only the analytics session starts here. The banner and interstitial each need
				// their own Initialize call.
				StartGoogleAnalyticSession();
			}
				
	
			//for heyzap
			private void InitializeHeyzap ()
			{
				HeyzapAds.start (lcHeyzapPubId, HeyzapAds.FLAG_NO_OPTIONS);
			}
	
	
			public void ShowHeyzApp ()
			{
		
				HZInterstitialAd.show("default");
			}
	
			private void InitializeChartboost ()
			{
				
			}
	
			public void ShowChartboost ()
			{
		
			}
	
			//for admob
			public void InitializeAdmobBanner ()
			{			
				// Uses the Google Play banner id, the standard banner size, and a position
				// anchored at the top of the screen.
				banner = new BannerView (lcGPAdmobBanner,AdSize.Banner, AdPosition.Top);
				// Create an empty ad request.
				// Load the banner with the request.
				banner.LoadAd (createAdRequest());
				
				// Hidden right after the load request so that it appears only when VisibleAdmob is
				// called. VisibleAdmob and HideAdmob need this method to have run first.
				banner.Hide ();
				
			}
	
			public void InitializeAdmobInterstitial ()
			{
				interstitial = new InterstitialAd(lcGPAdmobIntstl);
				// Create an empty ad request.
				interstitial.LoadAd(createAdRequest());
			}
	
			public void ShowAdmobInterstitial ()
			{
				// Shows whatever InitializeAdmobInterstitial requested.
				interstitial.Show();
			}

		// Returns an empty ad request.
		private AdRequest createAdRequest() {
			// A builder with no options set gives a request with no extra targeting.
			return new AdRequest.Builder()
				.Build();
		}
			
			public void VisibleAdmob ()
			{
				
				banner.Show ();
				
			}
	
			public void HideAdmob ()
			{
				
		
				banner.Hide ();
				
	
			}
	
			//for Flurry
			private void InitializeFlurry ()
			{
		
			}

			//for leadbolt
			public void ShowLeadboltAlert ()
			{
		
				loadAndroidNative();
		
				// The alert id is passed as the only argument to the Java method showAlert.
				obj.Call ("showAlert",new object[] { lcGPLbAlert });
	
			}
	
	
			public void ShowLeadboltInterstitial ()
			{
		
				loadAndroidNative();
		
				obj.Call ("showLeadBoltInterstitial", new object[] { lcGPLbIntstl });

			}

			//for CheckRelatedApps
			public void CheckInstalledApp (string AppPackage)
			{
				loadAndroidNative ();
				
				obj.Call ("CheckInstalledApp", new object[] { AppPackage });
			}		
			/// <summary>
			/// Each call creates a fresh AndroidJavaClass and reads the static field again, so obj
			/// refers to whatever _instance holds at that moment.
			/// </summary>
			public void loadAndroidNative ()
			{
				Debug.Log("LOAD ECLIPSE JAR FILE");
			
					adTest = new AndroidJavaClass("com.plum.androidlib.AdsClass");
			
					// The result of instance() is kept in _adTestObj, while obj is read separately
					// from the static field _instance.
					_adTestObj = adTest.CallStatic<AndroidJavaObject>("instance");
			
					obj = adTest.GetStatic<AndroidJavaObject>("_instance");
			}

			//for GoogleAnalytic
			public void StartGoogleAnalyticSession ()
			{
				lcGoogleAnalytics.StartSession ();
			}
	
			public void EndGoogleAnalyticSession ()
			{
				// Disposing the tracker ends the analytics session begun by
				// StartGoogleAnalyticSession.
				lcGoogleAnalytics.Dispose();
			}
	
			public void LogScreenGoogleAnalytic (string screenName)
			{
				lcGoogleAnalytics.LogScreen(screenName);
				// Setting the screen name on the tracker as well means later hits are sent with
				// this screen.
				lcGoogleAnalytics.SetOnTracker(Fields.SCREEN_NAME, screenName);
			}
	
			public void LogEventGoogleAnalytic (string eventName)
			{
				// Every event gets the category ButtonTap, and the caller's name becomes the
				// action.
				lcGoogleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("ButtonTap")
			                           .SetEventAction(eventName));
			}
	
			public void LoadPlumMoreFun ()
			{
				// Opens a store developer page. The two methods below do the same with different
				// pages.
				Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	
			}

			public void LoadZalvozoMoreFun ()
			{

							 
				Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Studio");
				
			}

			public void LoadBrivabexMoreFun ()
			{


				Application.OpenURL ("https://play.google.com/store/apps/developer?id=Demo+Studio");
					
			}		
}

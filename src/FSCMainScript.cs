/*
 * Runs the closing scene. On Start it plays the laugh, mom sprite and mouth clip for the child
 * chosen in GameManager.Instance.selected, moves the good-job banner, hides the replay
 * confirmation dialog and may slide in a rating dialog. The capture flow goes through
 * CaptureScreen, which hides the buttons and shows a native progress dialog, and then
 * screenShotCapture, which saves the image and shows the buttons again. Once CallFBInit runs, the
 * Facebook flow is Init, Login, screenshot upload to me/photos, then Logout. The replay dialog is
 * shown by ReplayButtonPressed and hidden by exitNo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FSCMainScript : MonoBehaviour {
	private GameObject exitDialog;
	/// <summary>
	/// Keeps ReplayButtonPressed from reopening the dialog while it is already up, until exitNo
	/// clears the flag.
	/// </summary>
	private bool isExitDialogShown;
	
	private static FSCMainScript instance;
	
	private GameObject BtnGroup;
	private GameObject BtnReplay;
	private GameObject BtnCapture;
	private GameObject BtnFacebook;
	
	public GameObject btn;
	private GameObject toolbox;
	
	private Vector3 screenPoint;
	private Vector3 offset;
	
	private bool once = false;
	
	/// <summary>
	/// Read only in Callback. Left empty, Contains("/picture") is false, so a response without an
	/// error takes the success branch and shows the toast.
	/// </summary>
	public string ApiQuery = string.Empty;
	
	public FSCMainScript()
	{
		
	}
	
	public static FSCMainScript Instance
	{
		get
		{
			if (instance == null)
			{
				// Start keeps the scene's script here; before that, a MonoBehaviour made with new is
				// unattached to any GameObject and has no scene objects of its own.
				instance = new FSCMainScript();
			}
			
			return instance;
		}
	}

	// Use this for initialization
	void Start ()
	{
		// From here on, Instance returns this scene's component.
		instance = this;
		// Both laughs are stopped first, so only the chosen child's laugh plays.
		GameObject.Find("boyLaugh").GetComponent<AudioSource>().Stop();
		GameObject.Find("girlLaugh").GetComponent<AudioSource>().Stop();
		
		if(GameManager.Instance.selected == 0)
		{
			GameObject.Find("boyLaugh").GetComponent<AudioSource>().Play();
		}
		if(GameManager.Instance.selected == 1)
		{
			GameObject.Find("girlLaugh").GetComponent<AudioSource>().Play();
		}
		
		
		// Moves goodJob to y=8 linearly over 10 seconds. The oncomplete name is empty, so nothing
		// is called when the move ends.
		iTween.MoveTo(GameObject.Find("goodJob"),iTween.Hash("y", 8, "easeType", iTween.EaseType.linear, "time", 10f, "oncomplete",
        string.Empty, "oncompletetarget", gameObject));
		
		if(GameManager.Instance.selected == 0)
		{
			GameObject.Find("mom").GetComponent<tk2dSprite>().SetSprite("baby boy_mom");
			GameObject.Find("babyLips").GetComponent<tk2dSpriteAnimator>().GetClipByName("babyMouth");

		}
		else
		if(GameManager.Instance.selected == 1)
		{
			GameObject.Find("mom").GetComponent<tk2dSprite>().SetSprite("baby girl_mom");
			GameObject.Find("babyLips").GetComponent<tk2dSpriteAnimator>().GetClipByName("babyGirlMouth");
		}
		
		GSSdk.Instance.ShowSequence((int)AdSequence.NewScene);
		AdsHandler.Instance.loadAndroidNative();
		
		
		BtnGroup = GameObject.Find("Buttons");
		
		exitDialog = GameObject.Find("exitDialog");
		isExitDialogShown = false;
		// The dialog stays in the scene but starts with its renderers and buttons disabled, so it
		// is neither visible nor clickable until ReplayButtonPressed turns them on.
		GameObject.Find("blackSheet").renderer.enabled = false;
		GameObject.Find ("exitDialog").renderer.enabled = false;
		GameObject.Find ("no").renderer.enabled = false;
		GameObject.Find ("yes").renderer.enabled = false;
		iTween.PunchScale(GameObject.Find("exitDialog"), iTween.Hash("x", 0.3, "y", 0.3, "time", 1,"oncompletetarget", gameObject));
		GameObject.Find("no").GetComponent<tk2dButton>().enabled = false;
		GameObject.Find("yes").GetComponent<tk2dButton>().enabled = false;

		StartCoroutine(ShowRateUsDialog());
	}
	
	public IEnumerator ShowRateUsDialog()
	{

		// When the RatingDialogs key is false, the rating dialog bounces to the origin after one
		// second.
		if(!PlayerPrefsX.GetBool("RatingDialogs"))
		{				
			yield return new WaitForSeconds(1f);
			iTween.MoveTo (GameObject.Find("RatingDialog"),iTween.Hash("position", new Vector3(0f,0f,0f), "easeType", iTween.EaseType.easeOutBounce, 
                                                                       "time", 1f, "oncompletetarget", gameObject));
		
		}
// isRatingFirstTime is set to true whether or not the dialog was shown.
PlayerPrefsX.SetBool("isRatingFirstTime",true);
	}
	// Update is called once per frame
	void Update ()
	{
		 
		
	}
	
	
	public void FacebookButtonUp()
	{
		
		Debug.Log ("hello");

		AdsHandler.Instance.loadAndroidNative();
				// loadAndroidNative runs first so that obj refers to the current Java instance
				// before the call.
				AdsHandler.Instance.obj.Call ("isNetworkOnline");

		GSSdk.Instance.LogScreen("facebook button click");
	}
	
	public void CaptureButtonUp()
	{
		
		Debug.Log ("hello");
		CaptureScreen ();
		GSSdk.Instance.LogScreen("Capture button click");
	}
	
	
		private void CallFBInit()
		{
			// Facebook calls OnInitComplete when setup finishes and OnHideUnity when the game is
			// hidden or shown.
			FB.Init(OnInitComplete, OnHideUnity);
		}
	
		private void OnInitComplete() {
			Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
			
			// The button group is hidden here, and LoginCallback shows it again whether or not
			// login succeeded.
			disableButtons ();
			CallFBLogin();
		}
	
		private void OnHideUnity(bool isGameShown) {
			Debug.Log("Is game showing? " + isGameShown);
		}
	
	 	private void CallFBLogin() {
			// The publish_actions permission is the one needed to post the photo to me/photos.
			FB.Login("email,publish_actions", LoginCallback);
		}
	
		void LoginCallback(FBResult result) {
			if (FB.IsLoggedIn) 
			{
				StartCoroutine(TakeScreenshot());
				
				AdsHandler.Instance.obj.Call ("showWaitDialog");
enableButtons();
			} 
			else 
			{
				enableButtons();
				Debug.Log("The use is not logged in properly **");
			}
			Debug.Log("LoginCallback****** Called****");
		}
		
			IEnumerator TakeScreenshot() {
					
				// Waiting for the end of the frame lets ReadPixels read a fully rendered screen.
				yield return new WaitForEndOfFrame();
				int width = Screen.width;
				int height = Screen.height;
				Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
				tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
				tex.Apply();
				byte[] screenshot = tex.EncodeToPNG();
				// The PNG bytes are already encoded, so the texture can be freed before the
				// upload.
				Destroy(tex);
		
				var wwwForm = new WWWForm();
				wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
				
				wwwForm.AddField("message",AppConstants.FACEBOOK_TEXT);
				// Sends the image and caption as a multipart POST. The response arrives in
				// Callback.
				FB.API("me/photos", Facebook.HttpMethod.POST, Callback, wwwForm);
			}
	
	 		void Callback(FBResult result) {
			
				// The wait dialog is hidden and the user logged out before the result is checked,
				// so both the error and success paths end logged out.
				AdsHandler.Instance.obj.Call ("hideWaitDialog");
				
				CallFBLogout();
				
				if (result.Error != null) {
	
					Debug.Log("Error Response:\n" + result.Error);
				}
				else if (!ApiQuery.Contains("/picture")) {
	
					Debug.Log("Success Response:\n" + result.Text);
					AdsHandler.Instance.obj.Call ("showToast", new object[]{"Photo posted successfully !"});
					GSSdk.Instance.LogScreen("posted successfuly");
				}
				else {
					Debug.Log("Success Response:\n");
				}
			}
	
		private void CallFBLogout() {
			FB.Logout();
		}
	
		public void disableButtons()
	{
		
		Debug.Log("button are hidden");
		BtnGroup.SetActive (false);

	}
	
	public void CaptureScreen()
	{
		
		Debug.Log ("hello");
		disableButtons();
		AdsHandler.Instance.loadAndroidNative();
		
		AdsHandler.Instance.obj.Call ("showProgressDialog");
		
		string screenshotFilename = "screenshot.png";
		
		// On mobile, Unity writes this relative name under persistentDataPath, which is why
		// screenShotCapture passes that path to savePhoto.
		Application.CaptureScreenshot (screenshotFilename);
		Debug.Log("Application Data-->" + Application.persistentDataPath);
	}
	
		public void screenShotCapture()
		{
			Debug.Log("call back  of capture screenshot");
			AdsHandler.Instance.loadAndroidNative();
			
			AdsHandler.Instance.obj.Call ("savePhoto",new object[] { Application.persistentDataPath });
			AdsHandler.Instance.loadAndroidNative();
			AdsHandler.Instance.obj.Call ("showToast", new object[]{"Wallpaper personalized successfully !"});
		
			enableButtons();
		}
	
	    public void AddMask( float x, float y )
	    {
	        // Masks are added only inside this rectangle. For example, (0, 0) adds one, while (2,
	        // 0) falls outside, because x must be below 1.986897.
	        if( x > -1.549063 && x < 1.986897 && y < 3.704161 && y > -2.551768 )
	        {
				Debug.Log ("eating");
	            // Places a clone of DepthMask at the point on the z=0 plane.
	            Instantiate(GameObject.Find("DepthMask"), new Vector3( x, y, 0 ), Quaternion.identity);
	            // The sound starts only when it is not already playing, so repeated calls don't
	            // restart it.
	            if( !GameObject.Find("EatSound").audio.isPlaying )
	            {
	                GameObject.Find("EatSound").audio.Play();
	            
	            }
	        }
	    }
	private void eventHandler(int i)
	{
		// Only a load of scene 1 destroys bgSound first; loads of other indices keep it.
		if(i == 1)
		{
			Destroy(GameObject.Find("bgSound"));
		}
		
		Application.LoadLevel (i);
	}
	
	private void HomeButtonPressed()
	{
		GameManager.Instance.isMiniGameFinished = false;
		// Each of these handlers clears isMiniGameFinished before loading its scene.
		Application.LoadLevel(1);		
	}
	
	private void ReplayButtonPressed()
	{
		
			if(!isExitDialogShown)
			{
				// Turns on the same renderers and buttons that Start and exitNo turn off.
				isExitDialogShown = true;
				GameObject.Find("blackSheet").renderer.enabled = true;
				GameObject.Find ("exitDialog").renderer.enabled = true;
				GameObject.Find ("no").renderer.enabled = true;
				GameObject.Find ("yes").renderer.enabled = true;
				iTween.PunchScale(GameObject.Find("exitDialog"), iTween.Hash("x", 0.3, "y", 0.3, "time", 1,"oncompletetarget", gameObject));
				GameObject.Find("no").GetComponent<tk2dButton>().enabled = true;
				GameObject.Find("yes").GetComponent<tk2dButton>().enabled = true;
				
				
			}
	}
	
	private void exitNo()
	{
		isExitDialogShown = false;
		GameObject.Find("blackSheet").renderer.enabled = false;
		GameObject.Find ("exitDialog").renderer.enabled = false;
		GameObject.Find ("no").renderer.enabled = false;
		GameObject.Find ("yes").renderer.enabled = false;
		iTween.PunchScale(GameObject.Find("exitDialog"), iTween.Hash("x", 0.3, "y", 0.3, "time", 1,"oncompletetarget", gameObject));
		GameObject.Find("no").GetComponent<tk2dButton>().enabled = false;
		GameObject.Find("yes").GetComponent<tk2dButton>().enabled = false;
	}
	
	private void exitYes()
	{
		GameManager.Instance.isMiniGameFinished = false;
		Application.LoadLevel(2);
	}
	
	private void  BackButtonPressed()
	{
		
		// Scene 4 is loaded after the flag is cleared.
		GameManager.Instance.isMiniGameFinished = false;
		Application.LoadLevel(4);
	}
	
	public void enableButtons()
	{
		
		Debug.Log("btn visible");
		BtnGroup.SetActive (true);

	}
}

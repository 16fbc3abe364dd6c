/*
 * Runs the main menu scene. On start it animates the logo and the play button, shows or hides ads
 * based on the stored REMOVEADS_LOCKED flag, puts the menu in its idle state, and starts the
 * rating-dialog coroutine. Pressing Escape dims the menu with blackSheet, disables the four menu
 * buttons and reveals the yes/no exit dialog. exitNo undoes those same steps, and exitYes quits.
 * isExitDialogShown is the state shared between Update and exitNo. Each button handler plays
 * buttonSound first.
 */
using UnityEngine;
using System.Collections;

public class MainMenuScript : MonoBehaviour {

	private GameObject exitDialog;
	/// <summary>
	/// Stays true from the Escape press until exitNo runs, so repeated Escape presses skip the show
	/// steps and the punch animation.
	/// </summary>
	private bool isExitDialogShown;

	// Use this for initialization
	void Start () {
		isExitDialogShown = false;
		iTween.MoveTo (GameObject.Find ("logo"), iTween.Hash ("x", -1, "easeType", iTween.EaseType.easeOutCubic, "time", 1.5f, "oncomplete", string.Empty, "oncompletetarget", this.gameObject));
		iTween.PunchScale (GameObject.Find ("play"), iTween.Hash ("x", 0.3, "y", 0.3, "time", 1, "easetype", iTween.EaseType.spring, "loopType", iTween.LoopType.loop));

		// ads related
		if (PlayerPrefsX.GetBool ("REMOVEADS_LOCKED")) {
			// PlayerPrefsX.GetBool reads a missing key as false. So ads show only after
			// REMOVEADS_LOCKED has been stored as 1; otherwise the hide branch runs.
			GSSdk.Instance.ShowSequence (0);
			GSSdk.Instance.ShowBanner ();
		} else {
			// The banner is hidden only when the SDK reports an admobBanner.
			if (GSSdk.Instance.admobBanner) {
				GSSdk.Instance.HideBanner ();
			}
		}

		GSSdk.Instance.LogScreen ("on main menu");


		// ADS RELATED OUT
		exitDialog = GameObject.Find ("exitDialog");

		// Idle state: overlay hidden and all four menu buttons clickable, the same steps exitNo
		// repeats.
		GameObject.Find ("blackSheet").renderer.enabled = false;
		GameObject.Find ("moreFun").GetComponent<tk2dButton> ().enabled = true;
		GameObject.Find ("play").GetComponent<tk2dButton> ().enabled = true;
		GameObject.Find ("store").GetComponent<tk2dButton> ().enabled = true;
		GameObject.Find ("removeAds").GetComponent<tk2dButton> ().enabled = true;

		GameObject.Find ("exitDialog").renderer.enabled = false;
		GameObject.Find ("no").renderer.enabled = false;
		GameObject.Find ("yes").renderer.enabled = false;
		
		iTween.PunchScale (GameObject.Find ("exitDialog"), iTween.Hash ("x", 0.3, "y", 0.3, "time", 1, "oncompletetarget", this.gameObject));

		// The yes/no buttons are disabled as well as hidden, so the invisible dialog cannot take
		// clicks.
		GameObject.Find ("no").GetComponent<tk2dButton> ().enabled = false;
		GameObject.Find ("yes").GetComponent<tk2dButton> ().enabled = false;

		// Started as a coroutine because ShowRateUsDialog waits before moving the dialog.
		StartCoroutine (ShowRateUsDialog());
	}

	/// <summary>
	/// Slides RatingDialog to the origin one second in, only while RatingDialogs is false and
	/// isRatingFirstTime is already true. Because the last line stores isRatingFirstTime as true on
	/// each run, the first menu visit shows nothing and every later visit shows it, until
	/// Rating.rateUs sets RatingDialogs.
	/// </summary>
	public IEnumerator ShowRateUsDialog(){
		if (!PlayerPrefsX.GetBool ("RatingDialogs")) {
			if(PlayerPrefsX.GetBool("isRatingFirstTime")){
				yield return new WaitForSeconds(1f);
				iTween.MoveTo(GameObject.Find("RatingDialog"), iTween.Hash("position", new Vector3(0, 0, 0), "easeType", iTween.EaseType.easeOutElastic, "time", 1f, "oncompletetarget", this.gameObject));
			}
		}
		PlayerPrefsX.SetBool ("isRatingFirstTime", true);
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if(!isExitDialogShown)
			{
				// The flag is set first, so any Escape press in a later frame falls through until
				// exitNo clears it.
				isExitDialogShown = true;

				GameObject.Find ("blackSheet").renderer.enabled = true;
				GameObject.Find ("moreFun").GetComponent<tk2dButton> ().enabled = false;
				GameObject.Find ("play").GetComponent<tk2dButton> ().enabled = false;
				GameObject.Find ("store").GetComponent<tk2dButton> ().enabled = false;
				GameObject.Find ("removeAds").GetComponent<tk2dButton> ().enabled = false;
				
				Debug.Log ("It is in update");
				GameObject.Find ("exitDialog").renderer.enabled = true;
				GameObject.Find ("no").renderer.enabled = true;
				GameObject.Find ("yes").renderer.enabled = true;
				
				iTween.PunchScale (GameObject.Find ("exitDialog"), iTween.Hash ("x", 0.3, "y", 0.3, "time", 1, "oncompletetarget", this.gameObject));
				
				// The yes/no buttons are enabled last, after the dialog has been made visible.
				GameObject.Find ("no").GetComponent<tk2dButton> ().enabled = true;
				GameObject.Find ("yes").GetComponent<tk2dButton> ().enabled = true;
			}
		}
	}
	
	void PlayButtonPressed(){
		GameObject.Find ("buttonSound").GetComponent<AudioSource> ().Play();
		// Scene loaded by build index.
		Application.LoadLevel (2);
	}

	void MoreFunButtonPressed(){
		GameObject.Find ("buttonSound").GetComponent<AudioSource> ().Play();
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Games");
	}

	void StoreButtonPressed(){
		GameObject.Find ("buttonSound").GetComponent<AudioSource> ().Play();
		// Tells StoreScene.BackButtonPressed to return to level 1 rather than level 2.
		GameManager.Instance.isMainMenu = true;
		Application.LoadLevel (7);
	}

	void RemoveAdsButtonPressed(){
		GameObject.Find ("buttonSound").GetComponent<AudioSource> ().Play();
		// Takes the same route as the store button, into level 7 with isMainMenu set.
		GameManager.Instance.isMainMenu = true;
		Application.LoadLevel (7);
	}

	void exitNo(){
		GameObject.Find ("buttonSound").GetComponent<AudioSource> ().Play();
		// Cleared so the next Escape press can show the dialog again.
		isExitDialogShown = false;
		
		GameObject.Find ("blackSheet").renderer.enabled = false;
		GameObject.Find ("moreFun").GetComponent<tk2dButton> ().enabled = true;
		GameObject.Find ("play").GetComponent<tk2dButton> ().enabled = true;
		GameObject.Find ("store").GetComponent<tk2dButton> ().enabled = true;
		GameObject.Find ("removeAds").GetComponent<tk2dButton> ().enabled = true;
		
		Debug.Log ("It is in update");
		GameObject.Find ("exitDialog").renderer.enabled = false;
		GameObject.Find ("no").renderer.enabled = false;
		GameObject.Find ("yes").renderer.enabled = false;
		
		iTween.PunchScale (GameObject.Find ("exitDialog"), iTween.Hash ("x", 0.3, "y", 0.3, "time", 1, "oncompletetarget", this.gameObject));
		
		GameObject.Find ("no").GetComponent<tk2dButton> ().enabled = false;
		GameObject.Find ("yes").GetComponent<tk2dButton> ().enabled = false;
	}
	
	void exitYes(){
		GameObject.Find ("buttonSound").GetComponent<AudioSource> ().Play();
		Debug.Log ("exit yes");

		GSSdk.Instance.LogScreen ("Exit Clicked");
		// Application.Quit has no effect inside the editor.
		Application.Quit ();
	}
}

/*
 * Runs the character selection scene. On start it shows or hides ads, shows the lock icon while
 * BOY_LOCKED is true, and freezes all six balloon animators. BoyLogoPressed stores selection 0,
 * and GirlLogoPressed stores selection 1 unless BOY_LOCKED is true. Each plays the sound, starts
 * three balloons, waits three seconds and loads level 3. Both handlers are iterators, so a direct
 * call only creates the iterator and runs none of the body; they need StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class SelectionScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// if AdsRemove not Unlocked 
		// Now show the banner
		if (PlayerPrefsX.GetBool ("REMOVEADS_LOCKED")) {
			GSSdk.Instance.ShowSequence (1);
		} else {
			if (GSSdk.Instance.admobBanner) {
				GSSdk.Instance.HideBanner ();
			}
		}

		GSSdk.Instance.LogScreen ("on selection scene");

		Debug.Log ("isFirstTime: " + PlayerPrefsX.GetBool ("isAlreadyEntered"));
		Debug.Log ("charLocked: " + PlayerPrefsX.GetBool ("BOY_LOCKED"));
		Debug.Log ("removeAdsLocked: " + PlayerPrefsX.GetBool ("REMOVEADS_LOCKED"));

		// The lock icon is hidden first and then shown only when locked, so it matches the stored
		// flag on every scene load.
		GameObject.Find ("lock").renderer.enabled = false;

		if (PlayerPrefsX.GetBool ("BOY_LOCKED")) {
			GameObject.Find ("lock").renderer.enabled = true;
		}

		// Balloons stay still until a logo is pressed. Balloons 1–3 belong to the girl logo and
		// 4–6 to the boy logo.
		GameObject.Find ("balloon1").GetComponent<Animator> ().enabled = false;
		GameObject.Find ("balloon2").GetComponent<Animator> ().enabled = false;
		GameObject.Find ("balloon3").GetComponent<Animator> ().enabled = false;
		
		GameObject.Find ("balloon4").GetComponent<Animator> ().enabled = false;
		GameObject.Find ("balloon5").GetComponent<Animator> ().enabled = false;
		GameObject.Find ("balloon6").GetComponent<Animator> ().enabled = false;

	}

	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator BoyLogoPressed(){
		GameManager.Instance.selected = 0;
		GameObject.Find ("buttonSound").GetComponent<AudioSource> ().Play();
		GameObject.Find ("balloon4").GetComponent<Animator>().enabled = true;
		GameObject.Find ("balloon5").GetComponent<Animator>().enabled = true;
		GameObject.Find ("balloon6").GetComponent<Animator>().enabled = true;
		
		yield return new WaitForSeconds(3f);
		
		Application.LoadLevel (3);
	}
	
	IEnumerator GirlLogoPressed(){
		// While BOY_LOCKED is true, the girl choice leaves the selection unchanged and plays no
		// sound or balloons.
		if (!PlayerPrefsX.GetBool ("BOY_LOCKED")) {
			GameManager.Instance.selected = 1;
			GameObject.Find ("buttonSound").GetComponent<AudioSource> ().Play();
			GameObject.Find ("balloon1").GetComponent<Animator>().enabled = true;
			GameObject.Find ("balloon2").GetComponent<Animator>().enabled = true;
			GameObject.Find ("balloon3").GetComponent<Animator>().enabled = true;
			
			yield return new WaitForSeconds(3f);
			
			Application.LoadLevel (3);		
		} else if (PlayerPrefsX.GetBool ("BOY_LOCKED")) {
			// Level 7 is the same index the menu's store buttons load. isMainMenu is not set here,
			// so StoreScene's back button returns to level 2.
			Application.LoadLevel (7);
		}

	}
	
	void BackButtonPressed(){
		GameObject.Find ("buttonSound").GetComponent<AudioSource> ().Play();
		// Returns to the main menu at build index 1.
		Application.LoadLevel (1);			
	}
}

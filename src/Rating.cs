/*
 * Handles the rating dialog's buttons. Both sending feedback by email and opening the store page
 * slide the dialog off to x = -10 over half a second, and a looping pulse plays on the Rate
 * object.
 */
using UnityEngine;
using System;

public class Rating : MonoBehaviour {
	
	private GameObject rateUsDialog;

	// Use this for initialization
	void Start () {
		rateUsDialog = GameObject.Find ("RatingDialog");
		iTween.ScaleTo (GameObject.Find ("Rate"), iTween.Hash ("x", 0.98, "loopType", iTween.LoopType.pingPong, "speed", 0.1f, "easeType", iTween.EaseType.easeInOutSine));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SendEmail(){
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-10, gameObject.transform.position.y, 0), "easeType", iTween.EaseType.easeInOutSine, "time", 0.5f, "oncompletetarget", this.gameObject));
		string email = "feedback@samplegames.example";
		string subject = MyEscapeURL("Feeback: New Born Baby Super Clinic | v1.0 | Android");
		string body = MyEscapeURL("");
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}
	
	string MyEscapeURL (string url)
	{
		return WWW.EscapeURL(url).Replace("+","%20");
	}
	
	public void rateUs(){
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-10, gameObject.transform.position.y, 0), "easeType", iTween.EaseType.easeInOutSine, "time", 0.5f, "oncompletetarget", this.gameObject));
		// Once true, MainMenuScript.ShowRateUsDialog no longer brings the dialog in.
		PlayerPrefsX.SetBool ("RatingDialogs", true);
		
		// Stored as text in the device's current culture format.
		PlayerPrefs.SetString ("RatingDate", DateTime.Now.ToString ());
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplegames.newborn.baby.clinic");
	}
	
	public void destroyDialog(){
		// Looks the dialog up by name each time it is called.
		Destroy (GameObject.Find ("RatingDialog"));
	}
}

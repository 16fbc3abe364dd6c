using UnityEngine;
using System.Collections;

public class BlinkEffect : MonoBehaviour {
	private float time;
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(blinkEffect());
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	IEnumerator blinkEffect()
	{
		// Toggles alpha between 0 and 1 every 0.02 s, which is about 25 full blinks per second.
		gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
		yield return new WaitForSeconds(.02f);
		
		gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
		yield return new WaitForSeconds(.02f);
		
		// Each cycle starts a fresh coroutine rather than looping, so the blinking only stops when
		// the object or its behaviour goes away.
		StartCoroutine(blinkEffect());
	}
}

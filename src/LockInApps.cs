/*
 * On first launch, marks the app as entered and locks both keys; later launches leave them as they
 * are, so unlocks persist.
 */
using UnityEngine;

public class LockInApps : MonoBehaviour {
	
	// Use this for initialization
	void Start ()
	{
		if (!PlayerPrefsX.GetBool(AppConstants.IS_ALREADY_ENTERED)) 
		{
			PlayerPrefsX.SetBool(AppConstants.IS_ALREADY_ENTERED, true);
			PlayerPrefsX.SetBool(AppConstants.BOY_LOCKED, true);
			PlayerPrefsX.SetBool(AppConstants.REMOVEADS_LOCKED, true);
		}
	}


}

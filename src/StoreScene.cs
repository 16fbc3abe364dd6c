/*
 * Runs the store scene. It logs the visit, may show an ad, slides the scrollable area into view
 * over 2.5 seconds, and buys goods by index from SoomlaTest.goods. The back button uses
 * GameManager.isMainMenu to return to the scene the store was entered from.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;

public class StoreScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GSSdk.Instance.LogScreen ("On Store Scene");

		if (PlayerPrefsX.GetBool ("REMOVEADS_LOCKED")) {
			GSSdk.Instance.ShowSequence (4);		
		}

		iTween.MoveTo (GameObject.Find ("~1 - Manual Scrollable Area"), iTween.Hash ("x", 0, "y", -0.11, "easeType", iTween.EaseType.easeOutCubic, "time", 2.5f, "oncomplete", string.Empty, "oncompletetarget", this.gameObject));
	}
	
	public void Buy_Boy_Character(){
		Debug.Log("All Buy");
		// goods is static and filled by the SoomlaTest constructor, so it must be built before
		// buying. Entry 0 comes from the first purchase id, which SoomlaFoo.OnMarketPurchase
		// treats as the character unlock.
		StoreInventory.BuyItem(SoomlaTest.goods[0].ItemId);		
	}
	
	public void Buy_RemoveAds_ButtonClick(){
		Debug.Log("sdfsdfsdf");
		// Entry 1 comes from the second purchase id, which unlocks ad removal.
		StoreInventory.BuyItem(SoomlaTest.goods[1].ItemId);
	}
	
	public void BackButtonPressed()
	{
		Debug.Log("Back button called ..! ");
		// Reset before leaving, so a later visit from the selection scene returns to level 2.
		if(GameManager.Instance.isMainMenu)
		{
			Debug.Log("in store, isMainMenu = true");
			// back to Main Menu
			GameManager.Instance.isMainMenu = false; // fallback to false
			
			Application.LoadLevel(1);
		}

		else{
		Debug.Log("in store, isMainMenu = false");
		Application.LoadLevel (2);
		}
	}
}

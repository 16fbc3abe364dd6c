/// <summary>
/// Soomla foo. This class is responsible for
/// initializing the store with the configured product ids
/// and handling the purchase events.
/// </summary>

using UnityEngine;
using Soomla.Store;
using Soomla;
using System.Collections.Generic;

/// <summary>
/// Builds the store from purchaseIDs, set in the inspector, and unlocks content on market purchase.
/// Order matters: entry 0 is the character and entry 1 is ad removal.
/// </summary>
public class SoomlaFoo : MonoBehaviour
{
	public string[] purchaseIDs;
	/// <summary>
	/// Every event is appended to s without separators, giving a running log of store events.
	/// </summary>
	private string s = "<nothing>";

	// Use this for initialization
	void Start ()
	{
		Debug.Log ("Initialize Soomla Foo Purchase Items No-" + purchaseIDs.Length);
		// Handlers are attached after Initialize; events raised before this line are not received.
		SoomlaStore.Initialize (new SoomlaTest (purchaseIDs) );
		
		// All the Event Handlers.
		StoreEvents.OnMarketPurchaseStarted += OnMarketPurchaseStarted;
		StoreEvents.OnMarketPurchase += OnMarketPurchase;
		StoreEvents.OnItemPurchaseStarted += OnItemPurchaseStarted;
		StoreEvents.OnItemPurchased += OnItemPurchased;

		StoreEvents.OnUnexpectedErrorInStore += OnUnexpectedErrorInStore;


	
	}

	public void OnMarketPurchaseStarted( PurchasableVirtualItem pvi ) {
		Debug.Log ("OnMarketPurchaseStarted: " + pvi.ItemId);
		s += "OnMarketPurchaseStarted: " + pvi.ItemId;
	}
	
	public void OnItemPurchaseStarted( PurchasableVirtualItem pvi ) {
		Debug.Log ("OnItemPurchaseStarted: " + pvi.ItemId);
		s += "OnItemPurchaseStarted: " + pvi.ItemId;
	}

	// Here, we define how the character and the ad removal
	// are unlocked once the market purchase succeeds.
	public void OnMarketPurchase( PurchasableVirtualItem pvi , string item, Dictionary<string,string> parameters) {
		
		Debug.Log ("OnMarketPurchase: " + pvi.ItemId);

		// The two checks are independent ifs, so with fewer than two purchaseIDs the second index
		// throws even after a match on the first.
		if(pvi.ItemId == purchaseIDs[0]){
			Debug.Log ("First Purchase");
			GSSdk.Instance.LogScreen ("Unlock Character Successful Purchased");
			GameManager.Instance.unlockGirlCharacter();
		}

		if(pvi.ItemId == purchaseIDs[1]){
			Debug.Log ("First Purchase");
			GSSdk.Instance.LogScreen ("Unlock RemoveAds Successful Purchased");
			GameManager.Instance.unlockRemoveAds();
		}

		s += "OnMarketPurchase: " + pvi.ItemId;
	}
	
	public void OnItemPurchased( PurchasableVirtualItem pvi, string item ) {
		Debug.Log ("OnItemPurchased: " + pvi.ItemId);
		s += "OnItemPurchased: " + pvi.ItemId;
	}
	
	/// <summary>
	/// This handler is not attached in Start, so it only runs if it is called directly.
	/// </summary>
	public void OnStoreControllerInitialized() {
		Debug.Log ("OnStoreControllerInitialized");
		s += "OnStoreControllerInitialized";
	}
	
	public void OnUnexpectedErrorInStore( string err ) {
		Debug.Log ("OnUnexpectedErrorInStore" + err);
		s += "OnUnexpectedErrorInStore" + err;
	}
	
}

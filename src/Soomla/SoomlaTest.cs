/// <summary>
/// Soomla test.
/// This class is the actual implementation of IStoreAssets (given to us by Soomla)
/// By implementing its function we define the various
/// product aspect. Initializing, retrieving attributes like Id, Name, Info,
/// all that has to be implemented within this class itself.
/// </summary>

using System;
using Soomla.Store;
using UnityEngine;

namespace Soomla
{
	// Defining a store means implementing IStoreAssets.
	// There we define every aspect of the store.
	public class SoomlaTest : IStoreAssets
	{
		/// <summary>
		/// Static so that StoreScene can read item ids without a reference to this instance. It is
		/// replaced each time a SoomlaTest is constructed.
		/// </summary>
		public static VirtualGood[] goods;

		// Every purchase id becomes a LifetimeVG bought with
		// PurchaseWithMarket, so the user keeps it once purchased.
		// PurchaseWithMarket simply does two things:
		// 1. Connects to the market to purchase the item
		// 2. Gives the user the item after purchase

		public SoomlaTest(string[] purchases)
		{
			Debug.Log("Constructor Called !");
			// One good per purchase id, in the same order, so goods[i].ItemId equals purchases[i].
			goods = new VirtualGood[purchases.Length]; 
			for(int i = 0; i < purchases.Length;i++)
			{
				// Every good gets the same name and description and a price of 0.99; only the id
				// differs. The id is used both as the item id and as the market sku.
				goods[i]= new LifetimeVG
					(
						"No Ads", "Test purchase of MANAGED item.",
						purchases[i],
						new PurchaseWithMarket(new MarketItem
						                       (
								purchases[i],
								MarketItem.Consumable.NONCONSUMABLE,
								(double)(0.99)
						)
						)
						);
				// Market items have an id (sku) defined for each
				// market, which is why PurchaseWithMarket needs
				// the market item it refers to.
				Debug.Log("purchaseID:" + purchases[i]);

			}

			Debug.Log ("Constructor Ends ..!");

			Debug.Log ("Soomla Test Num of Purchase items in Goods Array- " + goods.Length);

		}


		/// <summary>
		/// The store asset version is fixed at 0.
		/// </summary>
		public int GetVersion() {
			return 0;
		}

		// No currencies are used in this store.
		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[]{ };
		}
		
		// No currency packs are used in this store.
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return new VirtualCurrencyPack[]{};
		}

		// Here we define the categories that are going to categorize
		// goods.
		public VirtualCategory[] GetCategories() {
			return new VirtualCategory[]{ };
		}

		// Gets the Goods Item
		public VirtualGood[] GetGoods(){
			Debug.Log ("Get Goods call !");
			return goods;
			
		}

	}
}

// Plain stand-in for the Soomla store (billing), answering unpaid: a purchase starts and the
// market pays nothing, unless a test's own call has set Runtime.MarketPays.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		VirtualGood[] GetGoods();
	}

	public class MarketItem
	{
		public enum Consumable
		{
			NONCONSUMABLE
		}

		public string ProductId;
		public double Price;

		public MarketItem(string productId, Consumable consumable, double price)
		{
			ProductId = productId;
			Price = price;
		}
	}

	public class PurchaseWithMarket
	{
		public MarketItem MarketItem;

		public PurchaseWithMarket(MarketItem marketItem)
		{
			MarketItem = marketItem;
		}
	}

	public class PurchasableVirtualItem
	{
		public string ItemId;
		public PurchaseWithMarket PurchaseType;
	}

	public class VirtualGood : PurchasableVirtualItem
	{
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
		{
			ItemId = itemId;
			PurchaseType = purchaseType;
		}
	}

	public class VirtualCurrency
	{
	}

	public class VirtualCurrencyPack
	{
	}

	public class VirtualCategory
	{
	}

	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<PurchasableVirtualItem> OnItemPurchaseStarted;
		public static Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static Action<string> OnUnexpectedErrorInStore;
	}

	public static class SoomlaStore
	{
		internal static VirtualGood[] goods = new VirtualGood[0];

		public static void Initialize(IStoreAssets assets)
		{
			goods = assets.GetGoods();
		}
	}

	public static class StoreInventory
	{
		public static void BuyItem(string itemId)
		{
			var good = SoomlaStore.goods.FirstOrDefault(g => g.ItemId == itemId);
			if (good == null)
			{
				StoreEvents.OnUnexpectedErrorInStore?.Invoke("no good " + itemId);
				return;
			}
			var item = good.PurchaseType.MarketItem;
			StoreEvents.OnMarketPurchaseStarted?.Invoke(good);
			// When MarketPays is set, OnMarketPurchase and OnItemPurchased fire at once inside
			// BuyItem. The real store raises them later, after the billing service answers.
			if (!Runtime.MarketPays)
			{
				Debug.Log("market: " + item.ProductId + " (" + item.Price + ") answered unpaid");
				return;
			}
			StoreEvents.OnMarketPurchase?.Invoke(good, item.ProductId, new Dictionary<string, string>());
			StoreEvents.OnItemPurchased?.Invoke(good, item.ProductId);
		}
	}
}

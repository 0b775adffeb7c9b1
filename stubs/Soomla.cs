// Stand-in for the Soomla store (Soomla.Store), not a store: a billing service is not rebuilt. It
// keeps the game's goods, currencies and packs, and its market answers every purchase unpaid. Only a
// test's own call may set MarketPaysForTestsOnly to make the market pay.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public class PurchaseWithMarket
	{
		public PurchaseWithMarket(string productId, double price) { }
	}

	public class PurchasableVirtualItem
	{
		public readonly string Name, Description, ItemId;
		public PurchasableVirtualItem(string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
	}

	public class VirtualCurrency : PurchasableVirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public readonly int CurrencyAmount;
		public readonly string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood(string name, string description, string itemId) : base(name, description, itemId) { }
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId) { }
	}

	public class EquippableVG : VirtualGood
	{
		EquippableVG() : base(null, null, null) { }
	}

	public class UpgradeVG : VirtualGood
	{
		UpgradeVG() : base(null, null, null) { }
	}

	public class VirtualCategory { }

	public static class StoreEvents
	{
		public static Action OnSoomlaStoreInitialized = delegate { };
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketRefund = delegate { };
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
		public static Action<EquippableVG> OnGoodEquipped = delegate { };
		public static Action<EquippableVG> OnGoodUnEquipped = delegate { };
		public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade = delegate { };
		public static Action OnBillingSupported = delegate { };
		public static Action OnBillingNotSupported = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate { };
		public static Action<PurchasableVirtualItem> OnItemPurchaseStarted = delegate { };
		public static Action<string> OnUnexpectedErrorInStore = delegate { };
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
		public static Action OnRestoreTransactionsStarted = delegate { };
		public static Action<bool> OnRestoreTransactionsFinished = delegate { };
		public static Action OnIabServiceStarted = delegate { };
		public static Action OnIabServiceStopped = delegate { };
	}

	public static class SoomlaStore
	{
		// Set by a test's own call only: neither the game, the start nor any setting sets it.
		public static bool MarketPaysForTestsOnly;

		internal static readonly Dictionary<string, PurchasableVirtualItem> items = new Dictionary<string, PurchasableVirtualItem>();
		internal static readonly Dictionary<string, int> balances = new Dictionary<string, int>();
		// The goods that the market has on record as paid.
		internal static readonly HashSet<string> paidGoods = new HashSet<string>();

		public static void Initialize(IStoreAssets assets)
		{
			// Balances live only in memory here and are emptied on every Initialize, so each run
			// starts at zero. Soomla keeps balances in its own device storage between runs.
			// GetVersion and GetCategories are never read.
			items.Clear();
			balances.Clear();
			var all = new List<PurchasableVirtualItem>(assets.GetCurrencies());
			all.AddRange(assets.GetGoods());
			all.AddRange(assets.GetCurrencyPacks());
			foreach (var item in all) items[item.ItemId] = item;
			Debug.Log("Store initialized with " + items.Count + " items");
			StoreEvents.OnSoomlaStoreInitialized();
		}

		public static void RestoreTransactions()
		{
			StoreEvents.OnRestoreTransactionsStarted();
			// Every good in paidGoods gets a balance of 1 at once, and the restore always reports
			// success. Soomla's restore instead depends on the market's answer.
			foreach (var id in paidGoods) balances[id] = 1;
			StoreEvents.OnRestoreTransactionsFinished(true);
		}
	}

	public static class StoreInventory
	{
		public static void BuyItem(string itemId)
		{
			PurchasableVirtualItem item;
			if (!SoomlaStore.items.TryGetValue(itemId, out item))
			{
				StoreEvents.OnUnexpectedErrorInStore("no item " + itemId);
				return;
			}
			StoreEvents.OnMarketPurchaseStarted(item);
			if (!SoomlaStore.MarketPaysForTestsOnly)
			{
				Debug.Log("Market: " + itemId + " not paid");
				StoreEvents.OnMarketPurchaseCancelled(item);
				return;
			}
			StoreEvents.OnMarketPurchase(item, "", new Dictionary<string, string>());
			var pack = item as VirtualCurrencyPack;
			if (pack != null)
			{
				int balance = Add(pack.CurrencyItemId, pack.CurrencyAmount);
				StoreEvents.OnCurrencyBalanceChanged((VirtualCurrency)SoomlaStore.items[pack.CurrencyItemId], balance, pack.CurrencyAmount);
			}
			else
			{
				SoomlaStore.paidGoods.Add(itemId);
				// Each paid purchase adds one to the balance with no cap, whereas Soomla allows a
				// LifetimeVG to be owned only once.
				StoreEvents.OnGoodBalanceChanged((VirtualGood)item, Add(itemId, 1), 1);
			}
			StoreEvents.OnItemPurchased(item, "");
		}

		static int Add(string itemId, int amount)
		{
			SoomlaStore.balances[itemId] = GetItemBalance(itemId) + amount;
			return SoomlaStore.balances[itemId];
		}

		public static int GetItemBalance(string itemId)
		{
			int balance;
			SoomlaStore.balances.TryGetValue(itemId, out balance);
			return balance;
		}
	}
}

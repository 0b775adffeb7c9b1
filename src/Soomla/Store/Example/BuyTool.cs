/*
 * Runs in-app purchases through the Soomla store: a single instance, kept across scene loads,
 * initializes the store and subscribes handlers to store events. The static purchase methods pass
 * an item id to StoreInventory.BuyItem, and the result arrives later through onItemPurchased.
 * Buying or restoring the ad-free item writes NO_ADS = 1 to PlayerPrefs, which GameManager and
 * GameOver read to skip ad requests and hide the NoAds object.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla;
using Soomla.Store;

namespace Soomla.Store.Example {
	public class BuyTool : MonoBehaviour {
		/// <summary>
		/// The first instance's Awake sets this and keeps its object across scene loads; later
		/// instances destroy their GameObject.
		/// </summary>
		public static BuyTool i;
		
		void Awake () 
		{
			if (i != null) {
				Destroy (this.gameObject);
			} else {
				i = this;
				DontDestroyOnLoad (this);
			}
		}

		// Use this for initialization
		void Start () 
		{
			// The initialized handler is attached before Initialize, so the event is not missed if
			// it is raised during that call.
			StoreEvents.OnSoomlaStoreInitialized +=  onSoomlaStoreInitialized;
			SoomlaStore.Initialize(new InApp());

			StoreEvents.OnMarketPurchase += onMarketPurchase;
			StoreEvents.OnMarketRefund += onMarketRefund;
			StoreEvents.OnItemPurchased += onItemPurchased;
			StoreEvents.OnGoodEquipped += onGoodEquipped;
			StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
			StoreEvents.OnGoodUpgrade += onGoodUpgrade;
			StoreEvents.OnBillingSupported += onBillingSupported;
			StoreEvents.OnBillingNotSupported += onBillingNotSupported;
			StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
			StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
			StoreEvents.OnUnexpectedErrorInStore += onUnexpectedErrorInStore;
			StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
			StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
			StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
			StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
			StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
			StoreEvents.OnIabServiceStarted += onIabServiceStarted;
			StoreEvents.OnIabServiceStopped += onIabServiceStopped;
		}

		void OnGUI()
		{
		}


		/// <summary>
		/// Each buy call only starts the purchase; the result comes back through the store events
		/// subscribed in Start.
		/// </summary>
		public static void purchaseLifePack()
		{
			StoreInventory.BuyItem("android.test.purchased");
		}

		public static void purchaseSlotPack()
		{
			StoreInventory.BuyItem("pack_5_slot");
		}

		public static void purchaseNoAds()
		{
			StoreInventory.BuyItem("com.telretix.greedymonster.adsfree");
		}

		public void onMarketPurchase (PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
		}
		
		public void onMarketRefund(PurchasableVirtualItem pvi) {
		}
		
		public void onSoomlaStoreInitialized() {
		}
		
		public void onItemPurchased(PurchasableVirtualItem pvi, string payload) {
			Debug.Log("onItemPurchased..====== "+pvi.ItemId);
			// Only the ad-free item is acted on; other purchases are just logged.
			if (pvi.ItemId == "com.telretix.greedymonster.adsfree") 
			{
				PlayerPrefs.SetInt("NO_ADS",1);
				// Find sees only active objects, so this does nothing if NoAds is already hidden
				// or is not in the scene.
				GameObject goToDestroy = GameObject.Find("NoAds");
				if(goToDestroy)
				{
					goToDestroy.SetActive(false);
				}
				// This also removes the ads already loaded in this session, because NO_ADS is only
				// checked when ads are next requested.
				ThirdParties.i.DestroyBanner();
				ThirdParties.i.DestroyInterstitial();
				ThirdParties.i.GA_NoAdsPurchase(pvi.ItemId);
				ThirdParties.i.FlurryEvents("No Ads Purchased");
			}
		}

		public static void RestorePurchase()
		{
			SoomlaStore.RestoreTransactions();
		}

		public void onRestoreTransactions(bool success) {
			Debug.Log("restore: "+success);
			if (success) 
			{

				Debug.Log("Sticky Mania Ads Freeeeeeee");
			}
			else
			{	
				Debug.Log("ooooppppppppppppwwwwwwwwqqqqqqqqqqqqq");
			}
		}
		
		public void onItemPurchaseStarted() {
		}
		
		public void onGoodEquipped(EquippableVG good) {
			Debug.Log("onGoodEquipped : " + good.Description);
		}
		
		public void onGoodUnequipped(EquippableVG good) {
			Debug.Log("onGoodUnequipped : " + good.Description);
		}
		
		public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade) {
		}
		
		public void onBillingSupported() {
			Debug.Log("onBillingSupported : ");
		}
		
		public void onBillingNotSupported() {
			Debug.Log("onBillingNotSupported : ");
		}
		
		public void onMarketPurchaseStarted(PurchasableVirtualItem pvi) {
		}
		
		public void onItemPurchaseStarted(PurchasableVirtualItem pvi) {
			Debug.Log("onItemPurchaseStarted : "+pvi.Description);
		}
		
		public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi) {
			Debug.Log("onMarketPurchaseCancelled : "+pvi.Description);
		}

		public void onUnexpectedErrorInStore(string message) {
			Debug.Log("onUnexpectedErrorInStore : "+message);
		}

		public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded) {
		}

		public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded) {
		}

		public void onRestoreTransactionsStarted() {
		}
		
		/// <summary>
		/// A restore only writes NO_ADS. Unlike onItemPurchased, it leaves the current banner,
		/// interstitial and NoAds object as they are until the next GameManager.Awake or
		/// GameOver.Start reads the flag, and a balance other than exactly 1 sets nothing.
		/// </summary>
		public void onRestoreTransactionsFinished(bool success) {
			if (success) 
			{
				int isAdFree = StoreInventory.GetItemBalance("com.telretix.greedymonster.adsfree");
				if(isAdFree==1)
				{
					Debug.Log("Sticky Mania Ads Freeeeeeee restoreddddddddd");
					PlayerPrefs.SetInt("NO_ADS",1);
				}
			} 
		}
		
		public void onStoreControllerInitialized() {
		}
		
		public void onIabServiceStarted() {
			Debug.Log("start IAB purchase");
		}
		
		public void onIabServiceStopped() {
			Debug.Log("stop IAB purchase");
		}

	}
}

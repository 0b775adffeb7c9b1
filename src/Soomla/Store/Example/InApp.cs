/// <summary>
/// This class defines our game's economy, which includes virtual goods, virtual currencies,
/// virtual currency packs and virtual categories.
/// </summary>
namespace Soomla.Store.Example {
	public class InApp : IStoreAssets {
		/** Static Final Members **/
		
		public const string LIFE_ID = "android.test.purchased";
		/// <summary>
		/// Each ID constant matches the item id and market product id of its pack below, so
		/// changing one means changing both.
		/// </summary>
		public const string HINT_ID = "pack_10_hint";

		public const string SLOT_ID = "pack_5_slot";
		
		/// <summary>
		/// Used both as the good's item id and as its market product id.
		/// </summary>
		public const string NO_ADS_LIFETIME_PRODUCT_ID = "com.telretix.greedymonster.adsfree";
		
		/// <summary>
		/// Same string as FLOW_CURRENCY's item id; all three packs credit this currency.
		/// </summary>
		public const string GREEDY_CUR_ID = "currency_greedy";
		
		/** Virtual Currencys **/
		
		public static VirtualCurrency FLOW_CURRENCY = new VirtualCurrency(
			"Flow",                           // name
			"",                               // description
			"currency_greedy"                 // item id
			);

		
		/** Virtual Currency Packs **/

		
		public static VirtualCurrencyPack HINT_PACK = new VirtualCurrencyPack(
			"Hints 10",                                   // name
            "Customers buy 10 hints",                  // description
            "pack_10_hint",                    // item id
            10,                                                  // number of currencies in the pack
            "currency_greedy",                              // the currency associated with this pack
            new PurchaseWithMarket("pack_10_hint", 0.99f)); // purchase type
		
		/// <summary>
		/// Slots, hints and lives all add to the one currency, so the store keeps no separate
		/// balance per pack kind.
		/// </summary>
		public static VirtualCurrencyPack SLOT_PACK = new VirtualCurrencyPack(
			"Slots 5",                                   // name
            "Customers buy 5 slots",                  // description
            "pack_5_slot",                    // item id
            5,                                                  // number of currencies in the pack
            "currency_greedy",                              // the currency associated with this pack
            new PurchaseWithMarket("pack_5_slot", 0.99f)); // purchase type		
		
		/// <summary>
		/// Its item id and market id is the LIFE_ID string, so this pack's market id differs in
		/// form from the other two.
		/// </summary>
		public static VirtualCurrencyPack LIFE_PACK = new VirtualCurrencyPack(
			"Lives 5",                                   // name
            "Customers buy 5 lives",                  // description
            "android.test.purchased",                    // item id
            5,                                                  // number of currencies in the pack
            "currency_greedy",                              // the currency associated with this pack
            new PurchaseWithMarket("android.test.purchased", 0.99f)); // purchase type		
		

		/** Virtual Goods **/

		// Lifetime Virtual Good
		public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
				"Ads Free",                                    // name
				"No More Ads!",                              // description
				NO_ADS_LIFETIME_PRODUCT_ID,                 // item id
				new PurchaseWithMarket(NO_ADS_LIFETIME_PRODUCT_ID, 0.99)); // purchase type


		/** IStoreAssets implementation **/

		/** 
		 * see parent 
		 */
		public int GetVersion() {
			// Returned to the store as the version of these assets.
			return 0;
		}

		/** 
		 * see parent 
		 */
		public VirtualCurrency[] GetCurrencies() {
			// Only one currency exists; every pack below refers to it by id.
			return new VirtualCurrency[]{ FLOW_CURRENCY};
		}

		/** 
		 * see parent 
		 */
		public VirtualGood[] GetGoods() {
			// Only the lifetime ad removal is a good; it is bought once and kept.
			return new VirtualGood[]{ NO_ADS_LTVG};
		}

		/** 
		 * see parent 
		 */
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			// Every pack named here must point at a currency returned by GetCurrencies.
			return new VirtualCurrencyPack[]{ HINT_PACK, SLOT_PACK, LIFE_PACK};
		}

		/** 
		 * see parent 
		 */
		public VirtualCategory[] GetCategories() {
			// No categories are defined, so an empty array is returned rather than null.
			return new VirtualCategory[0];
		}
	}
}

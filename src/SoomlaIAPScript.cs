using UnityEngine;
using Soomla.Store;

public class SoomlaIAPScript : MonoBehaviour ,IStoreAssets {
	/// <summary>
	/// Soomla compares this number with the stored one; raise it whenever the catalogue below
	/// changes.
	/// </summary>
	public int GetVersion(){
		return 0;
	}

	/// <summary>
	/// Static fields initialise in textual order, so these ID strings must stay above the items
	/// that use them.
	/// </summary>
	public static string NO_ADS_LIFETIME_PRODUCT_ID ="no_ads";
	public static string COINS_ID ="coins_id";
	public static string COINS_PACK10_ID = "coins10_ID";
	/// <summary>
	/// The market product IDs must match the IDs registered in the app store.
	/// </summary>
	public static VirtualGood NO_ADS_LTVG = new LifetimeVG("Unlock All", "Lets unlock everything and have more fun with this game!", NO_ADS_LIFETIME_PRODUCT_ID,new PurchaseWithMarket("com.melnera.parking.obstacle.course.unlockall",2.99));
	public static VirtualCurrency COINS = new VirtualCurrency("Coins","My Coins", COINS_ID);
	public static VirtualCurrencyPack COINS10 =
		new VirtualCurrencyPack(
			"10 Pack",                                  // Name
			"10 coins",                // Description
			COINS_PACK10_ID,                                    // Item ID
			10,                                          // Number of units of the currency associated with this pack
			COINS_ID.ToString(),    		// The currency that is given with this pack
			new PurchaseWithMarket("com.game.pack10", 0.99)          // The purchase type: this pack is bought with real money
			);
	public VirtualCurrency[] GetCurrencies () {
		return new VirtualCurrency[] { COINS };
	}
	public VirtualGood[] GetGoods () {
		return new VirtualGood[] { NO_ADS_LTVG };
	}
	public VirtualCurrencyPack[] GetCurrencyPacks () {
		return new VirtualCurrencyPack[] { COINS10 };
	}
	/// <summary>
	/// No categories, so goods are not grouped.
	/// </summary>
	public VirtualCategory[] GetCategories(){
		return new VirtualCategory[]{};
	}

}

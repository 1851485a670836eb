using Soomla.Store;
using UnityEngine;

/// <summary>
/// Store catalogue for Soomla: one lifetime unlock item, one coin currency and a ten coin pack.
/// </summary>
public class SoomlaIAPScript : MonoBehaviour, IStoreAssets 
{
	public static string NO_ADS_LIFETIME_PRODUCT_ID = "no_ads";
	public static string COINS_ID = "coins_id";
	public static string COINS_PACK10_ID = "coins10_ID";
	
	/// <summary>
	/// A lifetime good is bought once and stays owned.
	/// </summary>
	public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
		"Unlock All",
		"Lets unlock everything and have more fun with this game!",
		NO_ADS_LIFETIME_PRODUCT_ID, new PurchaseWithMarket("com.quatenix.flying.car.futuristic.jet.unlockall", 2.99));
	public static VirtualCurrency COINS = new VirtualCurrency(
		"Coins",			                              			// name
		"My Coins",			                                  		// description
		COINS_ID												    // item id
		);
	public static VirtualCurrencyPack COINS10 = new VirtualCurrencyPack(
		"10 Pack",											// name													
		"10 coins",												// description
		COINS_PACK10_ID,										// item id
		10,														// number of units
		COINS_ID,												// the currency associated with this pack
		new PurchaseWithMarket("com.game.pack10", 0.99));
	/// <summary>
	/// Hands the catalogue to the store when the main menu starts.
	/// </summary>
	void Start () {
		SoomlaStore.Initialize (this);
	}
	/// <summary>
	/// Soomla compares this version to decide whether to refresh saved asset metadata; raise it
	/// when the catalogue changes.
	/// </summary>
	public int GetVersion() {
		return 0;
	}
	
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{COINS};
	}
	
	public VirtualGood[] GetGoods() {
		return new VirtualGood[] {NO_ADS_LTVG};
	}
	
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[] {COINS10};
	}
	
	/// <summary>
	/// No categories are defined.
	/// </summary>
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{};
	}
}

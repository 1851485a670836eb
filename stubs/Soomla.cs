// Stand-in for the Soomla store (Soomla.Store), a billing service: the catalogue types hold what
// they are given, and the store prints what it offers. It sells nothing: nothing is ever bought.
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion ();
		VirtualCurrency[] GetCurrencies ();
		VirtualGood[] GetGoods ();
		VirtualCurrencyPack[] GetCurrencyPacks ();
		VirtualCategory[] GetCategories ();
	}

	public static class SoomlaStore
	{
		/// <summary>
		/// Reads the catalogue and prints each item it now offers.
		/// </summary>
		public static void Initialize (IStoreAssets storeAssets)
		{
			var items = storeAssets.GetCurrencies ().Concat<VirtualItem> (storeAssets.GetGoods ()).Concat (storeAssets.GetCurrencyPacks ());
			foreach (var item in items) {
				var market = item.PurchaseType;
				Engine.Show ("store offers " + item.ItemId + " \"" + item.Name + "\"" +
				             (market == null ? "" : System.FormattableString.Invariant ($" as {market.ProductId} at {market.Price}")));
			}
			Engine.Show ("store categories: " + storeAssets.GetCategories ().Length);
		}
	}

	public class VirtualItem
	{
		public string Name, Description, ItemId;
		public PurchaseWithMarket PurchaseType;

		protected VirtualItem (string name, string description, string itemId, PurchaseWithMarket purchaseType)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
			PurchaseType = purchaseType;
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency (string name, string description, string itemId) : base (name, description, itemId, null)
		{
		}
	}

	public class VirtualGood : VirtualItem
	{
		protected VirtualGood (string name, string description, string itemId, PurchaseWithMarket purchaseType) : base (name, description, itemId, purchaseType)
		{
		}
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG (string name, string description, string itemId, PurchaseWithMarket purchaseType) : base (name, description, itemId, purchaseType)
		{
		}
	}

	public class VirtualCurrencyPack : VirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack (string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseWithMarket purchaseType) : base (name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	/// <summary>
	/// Empty in this stub, whereas Soomla's VirtualCategory carries a category name and the item
	/// IDs of the goods in it.
	/// </summary>
	public class VirtualCategory
	{
	}

	public class PurchaseWithMarket
	{
		public string ProductId;
		public double Price;

		public PurchaseWithMarket (string productId, double price)
		{
			ProductId = productId;
			Price = price;
		}
	}
}

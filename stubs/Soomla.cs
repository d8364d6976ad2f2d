// Stand-in for the Soomla store, the in-app billing behind "unlock all". It keeps the catalogue
// it is given; the market answers unpaid, and only a test may set it to pay.
using System;
using System.Collections.Generic;
using System.Linq;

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
		public string ProductId;
		public double Price;
		public PurchaseWithMarket(string productId, double price) { ProductId = productId; Price = price; }
	}

	public class PurchasableVirtualItem
	{
		public string Name, Description, ItemId;
		public PurchaseWithMarket PurchaseType;

		public PurchasableVirtualItem(string name, string description, string itemId, PurchaseWithMarket purchaseType)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
			PurchaseType = purchaseType;
		}
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCurrency
	{
		public string Name, Description, ItemId;
		public VirtualCurrency(string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	public class VirtualCategory { }

	public static class StoreEvents
	{
		public static Action OnSoomlaStoreInitialized;
		public static Action<PurchasableVirtualItem, string> OnItemPurchased;
	}

	public static class SoomlaStore
	{
		internal static readonly Dictionary<string, PurchasableVirtualItem> catalogue = new Dictionary<string, PurchasableVirtualItem>();
		// The market's answer: unpaid. Only a test's own call sets it.
		internal static bool marketPays;
		public static bool Initialized { get; private set; }

		public static void Initialize(IStoreAssets assets)
		{
			foreach (var item in assets.GetGoods().Concat<PurchasableVirtualItem>(assets.GetCurrencyPacks())) catalogue[item.ItemId] = item;
			Initialized = true;
			StoreEvents.OnSoomlaStoreInitialized?.Invoke();
		}
	}

	public static class StoreInventory
	{
		internal static readonly Dictionary<string, int> balances = new Dictionary<string, int>();

		public static int GetItemBalance(string itemId) => balances.TryGetValue(itemId, out int n) ? n : 0;

		public static void BuyItem(string itemId)
		{
			if (!SoomlaStore.catalogue.TryGetValue(itemId, out var item)) throw new ArgumentException("No store item " + itemId);
			if (!SoomlaStore.marketPays) return;
			balances[itemId] = 1;
			StoreEvents.OnItemPurchased?.Invoke(item, "");
		}
	}
}

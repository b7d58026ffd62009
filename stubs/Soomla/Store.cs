// Stand-in for the Soomla store, not the billing service: it keeps the catalogue and the balances,
// and a purchase stays unpaid. Only a test's own call to PayPendingPurchase makes a payment come
// back, as a real store does; then the pack's amount is added and OnItemPurchased is raised.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        VirtualCurrency[] GetCurrencies();
        VirtualCurrencyPack[] GetCurrencyPacks();
    }

    public class VirtualCurrency
    {
        public string Name { get; }
        public string ItemId { get; }
        public VirtualCurrency(string name, string itemId) { Name = name; ItemId = itemId; }
    }

    public class PurchasableVirtualItem
    {
        public string ItemId { get; }
        public double Price { get; }
        public PurchasableVirtualItem(string itemId, double price) { ItemId = itemId; Price = price; }
    }

    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public int CurrencyAmount { get; }
        public string CurrencyItemId { get; }

        public VirtualCurrencyPack(string itemId, double price, int currencyAmount, string currencyItemId) : base(itemId, price)
        {
            CurrencyAmount = currencyAmount;
            CurrencyItemId = currencyItemId;
        }
    }

    public static class StoreEvents
    {
        public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
    }

    public static class SoomlaStore
    {
        internal static IStoreAssets catalogue;
        internal static readonly List<string> pending = new List<string>();
        internal static readonly Dictionary<string, int> balances = new Dictionary<string, int>();

        public static bool Initialize(IStoreAssets storeAssets)
        {
            catalogue = storeAssets;
            return true;
        }

        internal static VirtualCurrencyPack Pack(string itemId)
        {
            VirtualCurrencyPack pack = catalogue?.GetCurrencyPacks().FirstOrDefault(p => p.ItemId == itemId);
            if (pack == null) throw new InvalidOperationException("No virtual item with id " + itemId + " in the catalogue");
            return pack;
        }

        /// <summary>Not in Soomla, for a test only: the payment of a pending purchase comes back.</summary>
        public static void PayPendingPurchase(string itemId)
        {
            if (!pending.Remove(itemId)) throw new InvalidOperationException("No purchase of " + itemId + " is pending");
            VirtualCurrencyPack pack = Pack(itemId);
            balances[pack.CurrencyItemId] = StoreInventory.GetItemBalance(pack.CurrencyItemId) + pack.CurrencyAmount;
            StoreEvents.OnItemPurchased(pack, string.Empty);
        }

        internal static void ResetStandIn()
        {
            catalogue = null;
            pending.Clear();
            balances.Clear();
            StoreEvents.OnItemPurchased = delegate { };
        }
    }

    public static class StoreInventory
    {
        public static int GetItemBalance(string itemId)
        {
            return SoomlaStore.balances.TryGetValue(itemId, out int balance) ? balance : 0;
        }

        /// <summary>Starts the purchase; billing answers unpaid, so nothing is given.</summary>
        public static void BuyItem(string itemId)
        {
            SoomlaStore.Pack(itemId);
            SoomlaStore.pending.Add(itemId);
            Debug.Log("Store: purchase of " + itemId + " started, not paid");
        }
    }
}

namespace Soomla.Store.Example
{
    /// <summary>The example's store window: nothing is drawn, it only keeps that it is open.</summary>
    public static class ExampleWindow
    {
        public static bool IsOpen { get; private set; }
        public static void OpenWindow() { IsOpen = true; }
        internal static void ResetStandIn() { IsOpen = false; }
    }
}

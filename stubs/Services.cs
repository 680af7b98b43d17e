// Stand-ins for the services the game reaches and that are not here: Unity Analytics (events
// dropped), Unity Ads (shows nothing; reports the ad watched to the end unless a test sets another
// result), Unity IAP (initializes the products added and answers every purchase unpaid; only a
// test's own call makes it pay) and the Android local-notification plug-in (keeps each scheduled
// notification and writes one line about it). Plain code, not the vendors'.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) { }
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) { }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;
        /// <summary>What every shown ad reports; only a test sets it.</summary>
        public static ShowResult ResultForTest = ShowResult.Finished;
        /// <summary>The placements shown, in order.</summary>
        public static readonly List<string> Shown = new List<string>();

        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        public static bool IsReady(string placementId) { return initialized; }
        public static void Show(string placementId) { Show(placementId, null); }
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Shown.Add(placementId);
            Console.WriteLine("[ads] " + placementId + " shown: " + ResultForTest);
            showOptions?.resultCallback?.Invoke(ResultForTest);
        }
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public interface IPurchasingModule { }
    public interface IExtensionProvider { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ProductDefinition
    {
        public string id { get; }
        public ProductType type { get; }
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public bool availableToPurchase { get { return true; } }
        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new ProductDefinition(id, type)); return this; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public static class UnityPurchasing
    {
        /// <summary>Off: every purchase is answered unpaid. Only a test's own call turns it on.</summary>
        public static bool PaysForTest;

        class Store : IStoreController, IExtensionProvider
        {
            public IStoreListener listener;
            public ProductCollection products { get; } = new ProductCollection();
            public void InitiatePurchase(Product product)
            {
                Console.WriteLine("[store] purchase " + product.definition.id + (PaysForTest ? ": paid" : ": unpaid"));
                if (PaysForTest) listener.ProcessPurchase(new PurchaseEventArgs(product));
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store { listener = listener };
            foreach (ProductDefinition d in builder.products) store.products.all.Add(new Product(d));
            listener.OnInitialized(store, store);
        }
    }
}

/// <summary>Stand-in for the Android local-notification plug-in that nots.cs calls.</summary>
public static class LocalNotification
{
    public class Action { }

    /// <summary>Every notification scheduled, as the line written about it.</summary>
    public static readonly List<string> Scheduled = new List<string>();

    public static void SendRepeatingNotification(int id, long delayMs, long timeoutMs, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, string soundName, string channel, params Action[] actions)
    {
        string line = "[notification] id " + id + " \"" + title + "\": \"" + message + "\" in " + delayMs + " ms, repeating every " + timeoutMs + " ms";
        Scheduled.Add(line);
        Console.WriteLine(line);
    }
}

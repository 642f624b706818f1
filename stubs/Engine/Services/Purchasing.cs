// Stand-in for the billing service behind Unity IAP (UnityEngine.Purchasing): a store that knows
// the game's four products and their price tags, and answers every purchase unpaid (failed). Only
// a test's own call, AnswerPaidForTest, makes it confirm purchases; it then remembers them and
// delivers them again on a restore.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition { id = id, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static bool paid;
        static List<string> confirmed = new List<string>();
        static Dictionary<string, string> priceTags = new Dictionary<string, string>
        {
            { "removead", "$1.99" }, { "ball_1", "$0.99" }, { "ball_2", "$0.99" }, { "ball_3", "$0.99" },
        };

        /// <summary>For tests only: the store confirms (true) or refuses (false) the purchases that follow.</summary>
        public static void AnswerPaidForTest(bool answerPaid) { paid = answerPaid; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store { listener = listener };
            foreach (ProductDefinition d in builder.products.Where(d => priceTags.ContainsKey(d.id)))
                store.products.all.Add(new Product { definition = d, metadata = new ProductMetadata { localizedPriceString = priceTags[d.id] } });
            // OnInitialized is called at once, before Initialize returns, whereas Unity IAP
            // reports initialization later, asynchronously.
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public IStoreListener listener;
            public ProductCollection products { get; } = new ProductCollection();

            public void InitiatePurchase(string productId)
            {
                Product product = products.WithID(productId);
                StandIn.Log.Add("purchase", productId + (paid ? " paid" : " refused"));
                if (!paid)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                if (!confirmed.Contains(productId))
                    confirmed.Add(productId);
                // What ProcessPurchase returns is ignored, so Pending has no effect here; Unity
                // IAP delivers a pending purchase again on later start-ups until it is confirmed.
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }

            public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

            public void RestoreTransactions(Action<bool> callback)
            {
                StandIn.Log.Add("purchase", "restore: " + (confirmed.Count == 0 ? "nothing" : string.Join(", ", confirmed)));
                foreach (string id in confirmed.ToArray())
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = products.WithID(id) });
                callback(true);
            }
        }
    }
}

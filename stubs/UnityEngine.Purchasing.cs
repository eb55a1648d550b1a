// Stand-in of Unity IAP (UnityEngine.Purchasing), a billing service: only the types IAPManager uses.
// Initialize hands the listener a store that holds the products the builder added; the store answers
// every purchase unpaid (OnPurchaseFailed) and grants nothing.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider { }

    public enum ProductType { NonConsumable }

    public enum PurchaseProcessingResult { Complete }

    public enum InitializationFailureReason { }

    public enum PurchaseFailureReason { PaymentDeclined }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        /// <summary>
        /// The type argument is ignored here; Unity IAP keeps it in the product definition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product(new ProductDefinition(id)));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId => id;

        public ProductDefinition(string id) => this.id = id;
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        /// <summary>
        /// This is fixed at true here; in Unity IAP it depends on what the store reports.
        /// </summary>
        public bool availableToPurchase => true;

        public Product(ProductDefinition definition) => this.definition = definition;
    }

    public class ProductCollection : List<Product>
    {
        public Product WithID(string id) => Find(product => product.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        public PurchaseEventArgs(Product purchasedProduct) => this.purchasedProduct = purchasedProduct;
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// OnInitialized runs before Initialize returns; Unity IAP calls it later and
        /// asynchronously, once the store has answered.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store { listener = listener, products = builder.products };
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider
        {
            public IStoreListener listener;
            public ProductCollection products { get; set; }

            // No payment is ever taken here: every purchase ends unpaid.
            public void InitiatePurchase(Product product) => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}

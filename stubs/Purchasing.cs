// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that serves prices from the listing that the host fills, and declines every purchase unless a test marks it paid.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum InitializationFailureReason { NoProductsAvailable }

    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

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

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition { id = id, type = type });
            return this;
        }
    }

    // The stand-in's own: the store's listing (product id to localized price) and its answer to a purchase.
    public static class Store
    {
        public static readonly Dictionary<string, string> listing = new Dictionary<string, string>();
        public static bool paid;
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Unlike Unity IAP, which answers asynchronously, this calls the listener before it
        /// returns. Only ids that are both added to the builder and present in Store.listing become
        /// products.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Controller controller = new Controller(listener);
            foreach (ProductDefinition d in builder.products.Where(d => Store.listing.ContainsKey(d.id)))
            {
                controller.products.all.Add(new Product { definition = d, metadata = new ProductMetadata { localizedPriceString = Store.listing[d.id] } });
            }
            if (controller.products.all.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
            }
            else
            {
                listener.OnInitialized(controller, controller);
            }
        }

        class Controller : IStoreController, IExtensionProvider
        {
            readonly IStoreListener listener;

            public Controller(IStoreListener listener) { this.listener = listener; }

            public ProductCollection products { get; } = new ProductCollection();

            /// <summary>
            /// The listener is answered before this returns, where Unity IAP answers later. The
            /// result of ProcessPurchase is ignored here, so Pending is never held for a later
            /// confirmation as Unity does.
            /// </summary>
            public void InitiatePurchase(string productId)
            {
                Product product = products.WithID(productId);
                if (Store.paid)
                {
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }
        }
    }
}

// Stand-in for the in-app billing plugin UnityEngine.Purchasing. There is no store on this machine:
// initialisation succeeds on the next frame with the products asked for (no price, not yet
// bought), but every purchase answers unpaid, through OnPurchaseFailed with
// PurchaseFailureReason.PaymentDeclined on the next frame. Nothing is ever paid or granted.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum AppStore { NotSpecified, GooglePlay, AmazonAppStore, UDP, MacAppStore, AppleAppStore, WinRT, fake }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum StoreSpecificPurchaseErrorCode { Unknown, PaymentDeclined }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product, string payload);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreExtension { }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IGooglePlayStoreExtensions : IStoreExtension { }
    public interface ITransactionHistoryExtensions : IStoreExtension
    {
        PurchaseFailureDescription GetLastPurchaseFailureDescription();
        StoreSpecificPurchaseErrorCode GetLastStoreSpecificPurchaseErrorCode();
    }

    public partial class PurchaseFailureDescription
    {
        public PurchaseFailureDescription(string productId, PurchaseFailureReason reason, string message)
        { this.productId = productId; this.reason = reason; this.message = message; }
        public string productId { get; }
        public PurchaseFailureReason reason { get; }
        public string message { get; }
    }

    public partial class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; }
    }

    public partial class PayoutDefinition
    {
        public string typeString { get; set; } = "";
        public string subtype { get; set; } = "";
        public double quantity { get; set; }
        public string data { get; set; } = "";
    }

    public partial class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
        public bool enabled { get; } = true;
        public IEnumerable<PayoutDefinition> payouts { get; } = new PayoutDefinition[0];
    }

    public partial class ProductMetadata
    {
        public string localizedPriceString { get; internal set; } = "";
        public string localizedTitle { get; internal set; } = "";
        public string localizedDescription { get; internal set; } = "";
        public string isoCurrencyCode { get; internal set; } = "";
        public decimal localizedPrice { get; internal set; }
    }

    public partial class Product
    {
        /// <summary>
        /// Metadata holds only the product id as its title, with empty price and currency strings
        /// and a zero price; Unity IAP fills all of these from the store's product details.
        /// </summary>
        internal Product(ProductDefinition definition) { this.definition = definition; metadata = new ProductMetadata { localizedTitle = definition.id }; }
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        /// <summary>
        /// Always true here; in Unity IAP it is true only for products the store returned as
        /// purchasable.
        /// </summary>
        public bool availableToPurchase => true;
        public string transactionID => null;
        public string receipt => null;
    }

    public partial class ProductCollection
    {
        internal ProductCollection(Product[] all) { this.all = all; }
        public Product[] all { get; }
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    /// <summary>Store-specific ids of one product: { id, storeName }.</summary>
    public partial class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> byStore = new Dictionary<string, string>();
        public void Add(string id, params string[] stores) { foreach (var s in stores) byStore[s] = id; }
        internal string For(string store, string fallback) => byStore.TryGetValue(store, out var id) ? id : fallback;
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => byStore.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface IPurchasingModule { }

    public partial class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() => instance;
        /// <summary>No store on this machine.</summary>
        public AppStore appStore => AppStore.NotSpecified;
    }

    public partial class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        ConfigurationBuilder() { }
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.RemoveAll(p => p.id == id);
            // The Google Play id is taken whatever modules were passed to Instance, falling back
            // to the product id; Unity IAP takes the id given for the store that the module
            // targets.
            products.Add(new ProductDefinition(id, storeIDs?.For(AppStore.GooglePlay.ToString(), id) ?? id, type));
            return this;
        }
    }

    public static partial class UnityPurchasing
    {
        /// <summary>Answers the listener on the next frame: initialised with the products asked for, or
        /// NoProductsAvailable when none were.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var controller = new NoStoreController(builder.products.Select(d => new Product(d)).ToArray(), listener);
            EngineLoop.Delay(0f, () =>
            {
                if (controller.products.all.Length == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else listener.OnInitialized(controller, controller);
            });
        }
    }

    /// <summary>The store of this machine: knows the products, takes no payment.</summary>
    sealed class NoStoreController : IStoreController, IExtensionProvider, IGooglePlayStoreExtensions, ITransactionHistoryExtensions
    {
        readonly IStoreListener listener;
        PurchaseFailureDescription lastFailure;
        public NoStoreController(Product[] products, IStoreListener listener) { this.products = new ProductCollection(products); this.listener = listener; }
        public ProductCollection products { get; }

        public void InitiatePurchase(Product product, string payload)
        {
            var reason = product == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined;
            lastFailure = new PurchaseFailureDescription(product?.definition.id, reason, "no payment is taken on this machine");
            EngineLoop.Delay(0f, () => listener.OnPurchaseFailed(product, reason));
        }
        /// <summary>
        /// Does nothing; in Unity IAP it finishes a purchase that ProcessPurchase left Pending, but
        /// here no purchase ever reaches ProcessPurchase.
        /// </summary>
        public void ConfirmPendingPurchase(Product product) { }
        public T GetExtension<T>() where T : IStoreExtension => this is T t ? t : default;
        public PurchaseFailureDescription GetLastPurchaseFailureDescription() => lastFailure;
        public StoreSpecificPurchaseErrorCode GetLastStoreSpecificPurchaseErrorCode() =>
            lastFailure == null ? StoreSpecificPurchaseErrorCode.Unknown : StoreSpecificPurchaseErrorCode.PaymentDeclined;
    }
}

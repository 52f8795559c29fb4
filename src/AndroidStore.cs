/*
 * Drives Android in-app billing through AndroidInAppPurchaseManager as a chain of one-shot event
 * handlers. Start registers the product ids and loads the store, setup completion requests product
 * details, and the details callback subscribes to purchase and consume events, marks the store
 * ready and grants anything already owned. Each grant is recorded in iapData.unpurchasableProducts
 * and saved before the purchase is consumed. Only a successful consume removes the id again, so
 * the id stays blocked from both a second grant and a new Buy until then. Returning from pause
 * repeats the owned-product check once the store is ready.
 */
using System;
using System.Linq;
using UnityEngine;

public class AndroidStore : MonoBehaviour, IStore {
    public string[] productIds;

    static IAPSettings iapSettings { get{ return AppSettingsManager.cachedSettings.iapSettings; } }
    static AndroidInAppPurchaseManager iapManager { get{ return AndroidInAppPurchaseManager.instance; } }
    static IIAPData iapData { get{ return DataFinder.Cached<IIAPData>(); } }

    /// <summary>
    /// Set only after product details arrive, and it gates the owned-product check in
    /// OnApplicationPause.
    /// </summary>
    bool _ready = false;
    public bool ready {
        get{ return _ready; }
    }

    public IStoreProduct GetProduct(string id) {
        return new Product(iapManager.inventory.GetProductDetails(id));
    }

    public void RefreshProducts() {
    }

    void Start() {
        if (productIds != null) {
            AndroidNativeSettings.Instance.InAppProducts.AddRange(productIds);
        }
        iapManager.addEventListener("on_billing_setup_finished", OnBillingSetupFinished);
        iapManager.loadStore();
    }

    void OnApplicationPause(bool paused) {
        if (!paused) {
            if (_ready) {
                ApplyAllPurchasedProducts();
            }
        }
    }

    private void OnBillingSetupFinished() {
        // The setup handlers remove themselves before subscribing the next step, so each setup
        // stage runs once.
        iapManager.removeEventListener("on_billing_setup_finished", OnBillingSetupFinished);
        iapManager.addEventListener("on_retrieve_produc_finished", OnRetriveProductsFinished);
        iapManager.retrieveProducDetails();
    }

    private void OnRetriveProductsFinished(CEvent e) {
        iapManager.removeEventListener("on_retrieve_produc_finished", OnRetriveProductsFinished);
        iapManager.addEventListener("on_product_purchased", OnProductPurchased);
        iapManager.addEventListener("on_product_consumed", OnProductConsumed);
        _ready = true;
        ApplyAllPurchasedProducts();
    }

    private void OnProductPurchased(CEvent e) {
        var result = e.data as BillingResult;
        // A failed purchase result is ignored, so nothing is granted or consumed.
        if (!result.isSuccess) return;
        var product = result.purchase;
        ApplyPurchasedProduct(product.SKU);
        // Consuming after the grant lets the SKU be bought again, and OnProductConsumed then lifts
        // the block.
        iapManager.consume(product.SKU);
    }

    private void OnProductConsumed(CEvent e) {
        var result = e.data as BillingResult;
        if (!result.isSuccess) return;
        var product = result.purchase;
        iapData.unpurchasableProducts.Remove(product.SKU);
        SaveManager.finder.cached.Save();
    }

    private void ApplyAllPurchasedProducts() {
        // Iterates the ids from app settings, not the productIds field, and consumes every owned
        // one; an id still listed as unpurchasable is consumed again without a second grant.
        foreach (var id in iapSettings.productIds) {
            if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(id)) {
                ApplyPurchasedProduct(id);
                iapManager.consume(id);
            }
        }
    }

    private void ApplyPurchasedProduct(string id) {
        // Grants and saves only the first time for an id; repeat calls do nothing while the id is
        // still listed.
        var isPurchased = iapData.unpurchasableProducts.Contains(id);
        if (!isPurchased) {
            iapData.unpurchasableProducts.Add(id);
            iapSettings.ApplyProduct(id);
            SaveManager.finder.cached.Save();
        }
    }

    class Product : IStoreProduct {
        GoogleProductTemplate _baseProduct;
        public Product(GoogleProductTemplate baseProduct) {
            _baseProduct = baseProduct;
        }

        public string id {
            get{ return _baseProduct.SKU; }
        }
        public string title {
            get{ return _baseProduct.title; }
        }
        public string description {
            get{ return _baseProduct.description; }
        }
        public string price {
            get{ return _baseProduct.price; }
        }

        static IIAPData iapData { get{ return DataFinder.Cached<IIAPData>(); } }

        public void Buy() {
            // Skips the purchase while the id still waits for consumption after a grant.
            if (!iapData.unpurchasableProducts.Contains(id)) {
                AndroidInAppPurchaseManager.instance.purchase(id);
            }
        }
    }
}

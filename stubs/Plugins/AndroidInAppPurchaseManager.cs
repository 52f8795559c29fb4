// Stand-in for the Android billing plugin (AndroidInAppPurchaseManager, AndroidNativeSettings, AndroidInventory,
// BillingResult, GoogleProductTemplate, GooglePurchaseTemplate, CEvent). It answers through the events the store
// listens to: loadStore -> "on_billing_setup_finished"; retrieveProducDetails -> product details made from the ids
// in AndroidNativeSettings, then "on_retrieve_produc_finished"; purchase -> "on_product_purchased" unpaid (not
// successful); CompletePurchase (a test's call) -> the product is owned and "on_product_purchased" succeeds;
// consume -> the purchase is removed, "on_product_consumed". One manager per scene (created on first use); the
// purchases owned and not yet consumed are the service's, kept in a file of the device folder
// (Application.persistentDataPath) across launches, and retrieveProducDetails reads them back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class CEvent
{
    public readonly object data;

    public CEvent(object data) { this.data = data; }
}

public class BillingResult
{
    public readonly bool isSuccess;
    public readonly GooglePurchaseTemplate purchase;

    public BillingResult(bool isSuccess, GooglePurchaseTemplate purchase)
    {
        this.isSuccess = isSuccess;
        this.purchase = purchase;
    }
}

public class GoogleProductTemplate
{
    public string SKU, title, description, price;
}

public class GooglePurchaseTemplate
{
    public string SKU;
}

public class AndroidNativeSettings
{
    public static readonly AndroidNativeSettings Instance = new AndroidNativeSettings();

    public readonly List<string> InAppProducts = new List<string>();
}

public class AndroidInventory
{
    internal readonly List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
    internal readonly List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();

    public GoogleProductTemplate GetProductDetails(string id) { return products.Find(p => p.SKU == id); }

    public bool IsProductPurchased(string id) { return purchases.Exists(p => p.SKU == id); }
}

public class AndroidInAppPurchaseManager : MonoBehaviour
{
    static AndroidInAppPurchaseManager _instance;

    public static AndroidInAppPurchaseManager instance
    {
        get
        {
            if (_instance == null) _instance = new GameObject("AndroidInAppPurchaseManager").AddComponent<AndroidInAppPurchaseManager>();
            return _instance;
        }
    }

    public readonly AndroidInventory inventory = new AndroidInventory();

    readonly List<KeyValuePair<string, Delegate>> _listeners = new List<KeyValuePair<string, Delegate>>();

    public void addEventListener(string name, Action handler) { _listeners.Add(new KeyValuePair<string, Delegate>(name, handler)); }
    public void addEventListener(string name, Action<CEvent> handler) { _listeners.Add(new KeyValuePair<string, Delegate>(name, handler)); }
    public void removeEventListener(string name, Action handler) { _listeners.Remove(new KeyValuePair<string, Delegate>(name, handler)); }
    public void removeEventListener(string name, Action<CEvent> handler) { _listeners.Remove(new KeyValuePair<string, Delegate>(name, handler)); }

    public void loadStore()
    {
        Debug.Log("Billing: setup finished.");
        Dispatch("on_billing_setup_finished", new BillingResult(true, null));
    }

    public void retrieveProducDetails()
    {
        inventory.products.Clear();
        // Product details are built here from the ids in AndroidNativeSettings (title is the id,
        // description and price are empty), where the real plugin asks Google Play for them. The
        // owned purchases come back from this stub's local file, not from the store.
        foreach (var id in AndroidNativeSettings.Instance.InAppProducts.Distinct())
            inventory.products.Add(new GoogleProductTemplate { SKU = id, title = id, description = "", price = "" });
        inventory.purchases.Clear();
        if (File.Exists(purchasesFile))
            foreach (var sku in File.ReadAllLines(purchasesFile)) inventory.purchases.Add(new GooglePurchaseTemplate { SKU = sku });
        Debug.Log(string.Format("Billing: details of {0} products retrieved.", inventory.products.Count));
        Dispatch("on_retrieve_produc_finished", new BillingResult(true, null));
    }

    /// <summary>
    /// The real plugin opens Google Play's purchase flow and reports what the user does there. This
    /// stub reports an unpaid purchase at once, so only CompletePurchase gives a successful one.
    /// </summary>
    public void purchase(string id)
    {
        Debug.Log(string.Format("Billing: purchase of {0} asked; not paid.", id));
        Dispatch("on_product_purchased", new BillingResult(false, null));
    }

    /// <summary>Test only: the user pays for the product.</summary>
    public void CompletePurchase(string id)
    {
        var bought = new GooglePurchaseTemplate { SKU = id };
        inventory.purchases.Add(bought);
        SavePurchases();
        Debug.Log(string.Format("Billing: {0} paid.", id));
        Dispatch("on_product_purchased", new BillingResult(true, bought));
    }

    public void consume(string id)
    {
        var owned = inventory.purchases.Find(p => p.SKU == id);
        if (owned != null) inventory.purchases.Remove(owned);
        SavePurchases();
        Debug.Log(string.Format("Billing: consume {0}: {1}.", id, owned != null ? "consumed" : "not owned"));
        Dispatch("on_product_consumed", new BillingResult(owned != null, owned));
    }

    static string purchasesFile { get { return Path.Combine(Application.persistentDataPath, "billing-purchases.txt"); } }

    void SavePurchases() { File.WriteAllLines(purchasesFile, inventory.purchases.Select(p => p.SKU)); }

    void Dispatch(string name, object data)
    {
        foreach (var listener in _listeners.ToArray())
        {
            if (listener.Key != name) continue;
            var plain = listener.Value as Action;
            if (plain != null) plain();
            else ((Action<CEvent>)listener.Value)(new CEvent(data));
        }
    }
}

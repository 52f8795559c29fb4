/*
 * Lists in-app purchase products in a grid once the store found by the Store tag reports ready.
 * Start asks the store to refresh. Update polls until the store is ready, then hides the loading
 * label and builds one row for each configured product id the store returns. A row's purchase
 * button opens a confirmation dialog, and the product is bought only if that dialog closes with
 * OK.
 */
using System.Collections.Generic;
using UnityEngine;

public class PurchasableItemsView : MonoBehaviour
{
    public PurchasableItemsViewItem itemPrefab;
    public UIGrid grid;
    public UILabel loadingLabel;

    private IStore _store;
    /// <summary>
    /// Set once rows are built, so Update builds them a single time.
    /// </summary>
    private bool _purchasable = false;

    private List<PurchasableItemsViewItem> _items = new List<PurchasableItemsViewItem>();

    private static IAPSettings iapSettings
    {
        get
        {
            return AppSettingsManager.cachedSettings.iapSettings;
        }
    }

    private void Awake()
    {
        _store = (IStore)GameObject.FindWithTag("Store").GetComponent(typeof(IStore));
    }

    private void Start()
    {
        _store.RefreshProducts();
    }

    private void Update()
    {
        if (_store.ready && !_purchasable)
        {
            loadingLabel.gameObject.SetActive(false);
            UpdateItems();
            _purchasable = true;
        }
    }

    private void UpdateItems()
    {
        ClearItems();
        foreach (string productId in iapSettings.productIds)
        {
            IStoreProduct product = _store.GetProduct(productId);
            // Configured ids the store doesn't return are skipped rather than shown.
            if (product != null)
            {
                PurchasableItemsViewItem item = (PurchasableItemsViewItem)Instantiate(itemPrefab);
                _items.Add(item);
                item.transform.parent = grid.transform;
                item.transform.localScale = Vector3.one;
                item.iconSprite.spriteName = iapSettings.GetSpriteName(productId);
                item.nameText.text = product.title;
                item.subText.text = product.description;
                item.priceText.text = product.price;
                item.purchaseButton.SetActive(true);
                // The lambda captures this iteration's product; its id is looked up again when
                // purchasing starts.
                item.purchasing += (sender, e) => { StartPurchasing(product.id); };
            }
        }
        grid.Reposition();
    }

    private void ClearItems()
    {
        foreach (PurchasableItemsViewItem item in _items)
        {
            Destroy(item.gameObject);
        }
        _items.Clear();
    }

    private void StartPurchasing(string productId)
    {
        IStoreProduct product = _store.GetProduct(productId);
        ConfirmationDialog confirmDialog = DialogManager.finder.cached.ShowDialog<ConfirmationDialog>();
        confirmDialog.text = string.Format(Localization.Get("SHOP_PURCHASE_CONFIRMATION"), product.title);
        // The closure reads isOK after the dialog closes; any close without OK buys nothing.
        confirmDialog.dialog.closed += delegate(object sender, System.EventArgs e)
        {
            if (confirmDialog.isOK)
            {
                product.Buy();
            }
        };
    }
}

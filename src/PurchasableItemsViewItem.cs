/*
 * Widgets for one shop row. Its purchase button handler raises purchasing, which the list view
 * handles to begin the confirm-and-buy flow.
 */
using System;
using UnityEngine;

public class PurchasableItemsViewItem : MonoBehaviour
{
    public UISprite iconSprite;
    public UILabel nameText;
    public UILabel subText;
    public GameObject purchaseButton;
    public UILabel priceText;

    public event EventHandler purchasing;

    public void OnPurchaseButtonClick()
    {
        OnPurchasing(EventArgs.Empty);
    }

    protected virtual void OnPurchasing(EventArgs e)
    {
        if (purchasing != null)
        {
            purchasing(this, e);
        }
    }
}

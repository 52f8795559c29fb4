// In-app purchases: the purchasable items screen, AndroidStore and the billing stand-in answering unpaid
// until the test itself completes a purchase.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test boots Home with given PP and an unpurchasableProducts save entry, then drives the
/// purchase screen; billing answers unpaid until the test calls CompletePurchase.
/// </summary>
public class PurchaseTests : ShopHarness
{
    static AndroidInAppPurchaseManager billing { get { return AndroidInAppPurchaseManager.instance; } }
    /// <summary>
    /// The live IAP data's blocked product ids; a product listed here is not sent to billing again.
    /// </summary>
    static IList<object> Unpurchasable() { return DataFinder.Cached<IIAPData>().unpurchasableProducts.Cast<object>().ToList(); }

    void OpenPurchasableItems(int money, params string[] unpurchasable)
    {
        BootHome(money, new Dictionary<string, object> { ["unpurchasableProducts"] = unpurchasable });
        Run("tap ShopButton", "tap PurchasableItemsButton");
    }

    /// <summary>Taps the product's purchase button and OK in the confirmation.</summary>
    void Buy(string id)
    {
        // Single throws unless exactly one row shows that id, so a missing or duplicated product
        // fails here.
        Click(Active<PurchasableItemsViewItem>().Single(i => i.nameText.text == id).purchaseButton.transform);
        Assert.Contains("Buy " + id + "?", Texts());
        // OK closes the confirmation and hands the purchase to billing.
        Run("wait 0.3", "tap OK Button", "wait 0.5");
    }

    [Fact]
    public void TheScreenListsTheEightProductsOnceTheStoreIsReady()
    {
        OpenPurchasableItems(0);
        Assert.True(GameObject.FindWithTag("Store").GetComponent<AndroidStore>().ready);
        var rows = Active<PurchasableItemsViewItem>();
        Assert.Equal(new[] { "booster1", "booster2", "booster3", "booster4", "pp1", "pp2", "pp3", "pp4" }, rows.Select(r => r.nameText.text));
        // Icons are shared: the four boosters use one sprite, and pp2 and pp3 both use pp2.
        Assert.Equal(new[] { "booster", "booster", "booster", "booster", "pp1", "pp2", "pp2", "pp3" }, rows.Select(r => r.iconSprite.spriteName));
        Assert.Null(Example.Host.FindActive("Loading"));
        Assert.Empty(EngineLoop.errors);
    }

    [Fact]
    public void BuyingUnpaidAppliesNothingAndAPaidPurchaseIsAppliedOnceConsumedAndBuyableAgain()
    {
        OpenPurchasableItems(150);
        Buy("pp1");
        Assert.Contains("Billing: purchase of pp1 asked; not paid.", EngineLoop.logs);
        Assert.Equal(150, Money());
        Assert.Empty(Unpurchasable());

        // Completing pp1 adds 500 PP (150 to 650) and saves at once.
        billing.CompletePurchase("pp1");
        Assert.Equal(650, Saved("countable_items", "money"));
        // The product is consumed, so billing no longer holds it and the id is not blocked.
        Assert.False(billing.inventory.IsProductPurchased("pp1"));
        Assert.Empty(Unpurchasable());
        // Pause and resume do not apply pp1 a second time.
        Run("pause", "resume");
        Assert.Equal(650, Money());
        EngineLoop.logs.Clear();
        Buy("pp1");
        Assert.Contains("Billing: purchase of pp1 asked; not paid.", EngineLoop.logs);
        Assert.Empty(EngineLoop.errors);
    }

    [Fact]
    public void AProductStillUnpurchasableIsNotBoughtAgain()
    {
        OpenPurchasableItems(0, "pp1");
        Buy("pp1");
        Assert.DoesNotContain(EngineLoop.logs, l => l.StartsWith("Billing: purchase"));
    }

    [Fact]
    public void APurchaseFoundAtStartIsAppliedOnce()
    {
        BootHome(0);
        // After the reset, the purchase is completed before the next Boot, so that boot finds it
        // already waiting in billing.
        EngineLoop.Reset();
        billing.CompletePurchase("booster2");
        Boot();
        // booster2 gives 5 boosters at boot and is consumed.
        Assert.Equal(5, Saved("countable_items", "booster"));
        Assert.False(billing.inventory.IsProductPurchased("booster2"));
        Run("pause", "resume");
        Assert.Equal(5, DataFinder.Cached<ICountableItemsData>().Booster().count);
    }

    [Fact]
    public void APurchaseFoundAtStartThatWasAppliedBeforeIsOnlyConsumed()
    {
        // pp2 is already listed as unpurchasable, so the boot only consumes it: money stays 0 and
        // the list empties.
        BootHome(0, new Dictionary<string, object> { ["unpurchasableProducts"] = new[] { "pp2" } });
        EngineLoop.Reset();
        billing.CompletePurchase("pp2");
        Boot();
        Assert.Equal(0, Money());
        Assert.False(billing.inventory.IsProductPurchased("pp2"));
        Assert.Empty(Unpurchasable());
    }
}

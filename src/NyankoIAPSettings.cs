/*
 * In-app purchase settings for eight products, four boosters and four money packs. For each
 * product they give its id, an EditorStoreProduct entry, the sprite to show, and what buying it
 * grants. Grants go through the cached countable-items data as booster or money acquisitions. Ids
 * are private constants, so every lookup and switch here compares against the same strings.
 */
using System.Collections.Generic;
using UnityEngine;


public class NyankoIAPSettings : IAPSettings {
    private const string booster1 = "booster1";
    private const string booster2 = "booster2";
    private const string booster3 = "booster3";
    private const string booster4 = "booster4";
    private const string pp1 = "pp1";
    private const string pp2 = "pp2";
    private const string pp3 = "pp3";
    private const string pp4 = "pp4";

    /// <summary>
    /// The order is the four boosters, then pp1 to pp4, the same order as productStubs.
    /// </summary>
    public override IEnumerable<string> productIds {
        get {
            yield return booster1;
            yield return booster2;
            yield return booster3;
            yield return booster4;
            yield return pp1;
            yield return pp2;
            yield return pp3;
            yield return pp4;
        }
    }

    public override IEnumerable<EditorStoreProduct> productStubs {
        get {
            // Each entry pairs an id with a title, a description and "--" as the price text.
            yield return new EditorStoreProduct(booster1, "Booster 1 Title", "Booster 1 Description", "--");
            yield return new EditorStoreProduct(booster2, "Booster 2 Title", "Booster 2 Description", "--");
            yield return new EditorStoreProduct(booster3, "Booster 3 Title", "Booster 3 Description", "--");
            yield return new EditorStoreProduct(booster4, "Booster 4 Title", "Booster 4 Description", "--");
            yield return new EditorStoreProduct(pp1, "PP 1 Title", "PP 1 Description", "--");
            yield return new EditorStoreProduct(pp2, "PP 2 Title", "PP 2 Description", "--");
            yield return new EditorStoreProduct(pp3, "PP 3 Title", "PP 3 Description", "--");
            yield return new EditorStoreProduct(pp4, "PP 4 Title", "PP 4 Description", "--");
        }
    }

    /// <summary>
    /// All boosters share the "booster" sprite. pp3 maps to the pp2 sprite and pp4 to pp3, so no
    /// product uses a "pp4" sprite. Unknown ids get "empty".
    /// </summary>
    public override string GetSpriteName(string productId) {
        if (productId == booster1 || productId == booster2 || productId == booster3 || productId == booster4) {
            return "booster";
        }

        if (productId == pp1) {
            return pp1;
        }

        if (productId == pp2) {
            return pp2;
        }

        if (productId == pp3) {
            return pp2;
        }

        if (productId == pp4) {
            return pp3;
        }

        return "empty";
    }

    public override void ApplyProduct(string productId) {
        // Both items are fetched before the switch, although each product uses only one of them.
        var booster = DataFinder.Cached<ICountableItemsData>().Booster();
        var money = DataFinder.Cached<ICountableItemsData>().Money();

        // Boosters grant 2, 5, 10 or 25, and money packs grant 500, 1200, 2000 or 4000. An unknown
        // id matches no case and grants nothing.
        switch (productId) {
            case booster1:
                booster.Acquire(2);
                break;
            case booster2:
                booster.Acquire(5);
                break;
            case booster3:
                booster.Acquire(10);
                break;
            case booster4:
                booster.Acquire(25);
                break;
            case pp1:
                money.Acquire(500);
                break;
            case pp2:
                money.Acquire(1200);
                break;
            case pp3:
                money.Acquire(2000);
                break;
            case pp4:
                money.Acquire(4000);
                break;
        }
    }
}

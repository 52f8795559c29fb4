/*
 * Extension helpers that name the three cage item types with Ball(), Tower() and Litterbox()
 * instead of string keys. They cover both the player's item data and the per-type metadata
 * dictionaries in AppSettings.
 */
using System.Collections.Generic;


public static class NyankoCageItems {
    public static CageItemType Ball(this ICageItemsData data) {
        return data.GetItemType("Ball");
    }

    public static CageItemType Tower(this ICageItemsData data) {
        return data.GetItemType("Tower");
    }

    public static CageItemType Litterbox(this ICageItemsData data) {
        return data.GetItemType("Litterbox");
    }

    public static Dictionary<string, CageItemMetadata> Balls(this AppSettings settings) {
        return settings.cageItems["Ball"];
    }

    public static Dictionary<string, CageItemMetadata> Towers(this AppSettings settings) {
        return settings.cageItems["Tower"];
    }

    public static Dictionary<string, CageItemMetadata> Litterboxes(this AppSettings settings) {
        return settings.cageItems["Litterbox"];
    }
}

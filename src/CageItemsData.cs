/*
 * Keeps, for each cage item type, a current item id and a list of owned ids in the saved game
 * dictionary, in a per-type table nested under "cage_items". Every access goes through SetDefault
 * with a factory for the missing case, so a type with no saved data yet starts with the configured
 * default id as its current item and as its only owned item.
 */
using System.Collections;
using UnityEngine;

public class CageItemsData : MonoBehaviour, ICageItemsData
{
    private static AppSettings settings { get { return AppSettingsManager.cachedSettings; } }
    private static IDictionary game { get { return SaveManager.finder.cached.storage.game; } }
    private static IDictionary cageItems
    {
        get { return (IDictionary)game.SetDefault("cage_items", () => new Hashtable()); }
    }

    #region ICageItemData implementation

    public string GetCurrentItem(string type)
    {
        // The stored value is cast to string, so a current entry of another type would throw here.
        return (string)GetItemType(type).SetDefault("current", () => settings.cageItemsSettings.DefaultId(type));
    }

    public void SetCurrentItem(string type, string id)
    {
        GetItemType(type)["current"] = id;
    }

    public IList GetOwnedItems(string type)
    {
        return (IList)GetItemType(type).SetDefault("owned_items", () => new ArrayList() { settings.cageItemsSettings.DefaultId(type) });
    }

    #endregion

    #region Helper methods

    private IDictionary GetItemType(string type)
    {
        // Shared by all three interface methods, so reads and writes for one type go to the same
        // table.
        return (IDictionary)cageItems.SetDefault(type, () => new Hashtable());
    }

    #endregion
}

/*
 * Stores a count per item type in the "countable_items" table of the saved game dictionary. A type
 * with no saved entry reads as 0.
 */
using System;
using System.Collections;
using UnityEngine;

public class CountableItemsData : MonoBehaviour, ICountableItemsData
{
    private static AppSettings settings { get { return AppSettingsManager.cachedSettings; } }
    private static IDictionary game { get { return SaveManager.finder.cached.storage.game; } }
    private static IDictionary countableItems
    {
        get { return (IDictionary)game.SetDefault("countable_items", () => new Hashtable()); }
    }

    public int GetItemCount(string type)
    {
        // Convert.ToInt32 accepts any numeric type the store holds, not only a boxed int.
        return Convert.ToInt32(countableItems.SetDefault(type, () => 0));
    }

    public void SetItemCount(string type, int count)
    {
        // Writes the value exactly as given; no range check is done.
        countableItems[type] = count;
    }
}

/*
 * Gives an ICageItemsData per-type handles. CageItemType holds only the data source and a type key
 * and sends every read and write straight to that source. The background handle is one such type,
 * whose key comes from the cached app settings.
 */
using UnityEngine;
using System.Collections;

public static class CageItemsDataExtensions
    {
        public static CageItemType GetItemType(this ICageItemsData data, string type)
        {
            // Builds a new wrapper on every call; it holds no cached values, so two handles for
            // the same type see the same data.
            return new CageItemType(data, type);
        }

        public static CageItemType GetBackground(this ICageItemsData data)
        {
            // The background is a plain item type whose key is taken from the cage item settings.
            return GetItemType(data, AppSettingsManager.cachedSettings.cageItemsSettings.backgroundType);
        }
    }

    public class CageItemType
    {
        private ICageItemsData _data;
        private string _type;

        public CageItemType(ICageItemsData data, string type)
        {
            _data = data;
            _type = type;
        }

        public string current
        {
            get { return _data.GetCurrentItem(_type); }
            set { _data.SetCurrentItem(_type, value); }
        }

        public IList ownedItems
        {
            get { return _data.GetOwnedItems(_type); }
        }

        public bool IsItemOwned(string id)
        {
            // Looks the id up in the list that GetOwnedItems returns on this call.
            return ownedItems.Contains(id);
        }

        public void MakeItemAsOwned(string id)
        {
            // Appends whether or not the id is already present, so calling it twice stores the id
            // twice.
            ownedItems.Add(id);
        }
    }

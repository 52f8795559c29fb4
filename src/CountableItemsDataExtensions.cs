/*
 * Gives an ICountableItemsData per-type handles. Money and Booster are item types whose keys come
 * from the cached app settings. CountableItem holds only the data source and a type key and works
 * in read-modify-write steps against that source.
 */
using UnityEngine;

public static class CountableItemsDataExtensions
    {
        private static AppSettings settings { get { return AppSettingsManager.cachedSettings; } }

        public static CountableItem GetItem(this ICountableItemsData data, string type)
        {
            // Creates a new wrapper on each call; the wrapper keeps no count of its own.
            return new CountableItem(data, type);
        }

        public static CountableItem Money(this ICountableItemsData data)
        {
            return GetItem(data, settings.countableItemsSettings.moneyType);
        }

        public static CountableItem Booster(this ICountableItemsData data)
        {
            return GetItem(data, settings.countableItemsSettings.boosterType);
        }
    }

    public class CountableItem
    {
        private ICountableItemsData _data;
        private string _type;

        public CountableItem(ICountableItemsData data, string type)
        {
            _data = data;
            _type = type;
        }

        public int count
        {
            get { return _data.GetItemCount(_type); }
            set { _data.SetItemCount(_type, value); }
        }

        /// <summary>
        /// Adds with no upper cap; a negative count reduces the total.
        /// </summary>
        public void Acquire(int count)
        {
            var newValue = _data.GetItemCount(_type) + count;
            _data.SetItemCount(_type, newValue);
        }

        /// <summary>
        /// Consumes no more than is held and returns the amount actually taken. For example, asking
        /// for 5 while 3 are held stores 0 and returns 3.
        /// </summary>
        public int Consume(int count)
        {
            var currentValue = _data.GetItemCount(_type);

            count = Mathf.Min(count, currentValue);

            _data.SetItemCount(_type, currentValue - count);
            return count;
        }
    }

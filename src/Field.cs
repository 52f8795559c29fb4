/*
 * Owns the field's item holders, ordered by name in Awake, and places FieldItem instances into
 * them. A new item replaces any existing one in place and takes a sprite depth from its holder.
 * Random placement picks among holders that are empty or whose item is replaceable. Start restores
 * items from saved field data and plays field music, and DumpItems writes them back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Field : MonoBehaviour
{
    public static readonly ComponentFinderWithTag<Field> finder = new ComponentFinderWithTag<Field>("Field");

    public int topRowDepth;

    FieldItemHolder[] _itemHolders;

    public IEnumerable<FieldItemHolder> itemHolders { get { return _itemHolders; } }

    public IEnumerable<FieldItem> items
    {
        get
        {
            // Holders whose item is missing or destroyed are skipped.
            return
                from h in itemHolders
                where h.item
                select h.item;
        }
    }

    static AppSettings settings
    {
        get { return AppSettingsManager.cachedSettings; }
    }

    IFieldData fieldData
    {
        get { return DataFinder.Cached<IFieldData>(); }
    }

    public bool PlaceItemAt(FieldItemStatus status, FieldItemHolder holder)
    {
        var offset = Vector3.zero;
        if (holder.item)
        {
            // Store the original position of the item to make
            // the new item inherit it.
            offset = holder.item.transform.localPosition;

            Destroy(holder.item.gameObject);
        }

        var item = (FieldItem)Instantiate(Resources.Load("Field Item", typeof(FieldItem)));
        item.transform.parent = holder.transform;
        item.transform.localPosition = offset;
        item.transform.localScale = Vector3.one;
        item.status = status;
        // Depth is the row base plus the holder's offset, e.g. 10 + 3 gives 13.
        item.sprite.depth = topRowDepth + holder.relativeDepth;
        holder.item = item;

        return true;
    }

    public bool PlaceItemAtRandomLocation(FieldItemStatus status)
    {
        var holder = ChooseOne(
            (from h in _itemHolders
             where h.isEmpty || (h.item && h.item.status.replaceableWithNewOne)
             select h).ToArray());
        // False means no holder qualified; PlaceItemAt itself always returns true.
        if (holder != null)
            return PlaceItemAt(status, holder);
        else
            return false;
    }

    public void DestroyAllItems()
    {
        foreach (var item in items)
            Destroy(item.gameObject);
    }

    public void DumpItems()
    {
        var settingsManager = AppSettingsManager.finder.Cached(true);
        // Nothing is written when no settings manager is found.
        if (settingsManager)
            fieldData.fieldItems = settingsManager.settings.fieldSettings.DumpItems(this);
    }

    static T ChooseOne<T>(T[] array)
    {
        // Random.Range with ints excludes the upper bound, so any element can be picked; an empty
        // array yields default.
        return array.Length > 0 ? array[Random.Range(0, array.Length)] : default(T);
    }

    void Awake()
    {
        // Sorting by name gives a holder order that does not depend on the hierarchy order.
        _itemHolders =
            (from h in GetComponentsInChildren<FieldItemHolder>()
             orderby h.name
             select h).ToArray();
    }

    void Start()
    {
        settings.fieldSettings.LoadItems(this, fieldData.fieldItems);
        BGMManager.finder.cached.PlayBGM(BGMType.Field);
    }
}

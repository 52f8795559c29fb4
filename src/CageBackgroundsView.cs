/*
 * Builds a vertical list of cage background items, ordered by their metadata number, and handles
 * clicks on them. Each click goes through the checks in order: already set, locked by level,
 * owned, money short, confirm purchase. When the current background changes, the data is saved and
 * the whole list is rebuilt from the settings.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CageBackgroundsView : MonoBehaviour
{
    #region Monobehaviour

    public CageBackgroundsViewItem itemPrefab;
    public Transform itemsRoot;

    #endregion

    #region Fields

    /// <summary>
    /// Holds the items created by the last UpdateItems so that ClearItems can destroy them before a
    /// rebuild.
    /// </summary>
    private List<CageBackgroundsViewItem> _items = new List<CageBackgroundsViewItem>();

    #endregion

    #region Instance Properties

    private ICageItemsData cageItemsData
    {
        get { return DataFinder.Cached<ICageItemsData>(); }
    }

    #endregion

    /// <summary>
    /// Does nothing when id is already the current background, so there is no save and no rebuild.
    /// Otherwise it saves and then rebuilds the list so the Selected state moves to the new item.
    /// </summary>
    private void ChangeBackground(string id)
    {
        var cageItem = CageItemsDataExtensions.GetBackground(this.cageItemsData);

        if (cageItem.current != id)
        {
            cageItem.current = id;
            SaveManager.finder.cached.Save();
            this.UpdateItems();
        }
    }

    private void Start()
    {
        this.UpdateItems();
    }

    /// <summary>
    /// Destroys every item and recreates all of them, so it is also the refresh path after a
    /// background change.
    /// </summary>
    private void UpdateItems()
    {
        this.ClearItems();

        var cageItems = AppSettingsManager.cachedSettings.cageItems["Background"];
        var metadatas = cageItems.Values
            .OrderBy(m => m.number)
            .ToArray();

        var cageItem = CageItemsDataExtensions.GetBackground(this.cageItemsData);
        var i = 0;

        foreach (var metadata in metadatas)
        {
            var item = (CageBackgroundsViewItem) Object.Instantiate(this.itemPrefab);
            _items.Add(item);
            item.transform.parent = this.itemsRoot;
            // Rows are spaced 440 units downward by index, so the third item (i = 2) sits at y =
            // -880.
            item.transform.localPosition = new Vector3(0f, -440f * i, 0f);
            item.transform.localScale = Vector3.one;
            item.id = metadata.id;
            item.thumbnailSprite.spriteName = metadata.id;
            item.nameLabel.text = Localization.Get(string.Format("CAGE_{0}", metadata.id.ToUpper()));

            // アイテムがセットされているなら、色を変えて、セットされていることを示す。
            if (cageItem.current == metadata.id)
            {
                // The branches are checked in order, so the current background shows as Selected
                // even if its unlock level is above the player's level.
                item.UpdateState(CageBackgroundsViewItem.State.Selected);
            }
            // アイテムがまだ置けないなら、ロックをかけて、置くことができないことを示す。
            else if (metadata.unlockLevel > DataFinder.Cached<ILevelData>().level)
            {
                item.UpdateState(CageBackgroundsViewItem.State.Locked);
            }
            // アイテムは持っているが、セットしていないなら、薄く表示して、買ってあることを示す。
            else if (cageItem.IsItemOwned(metadata.id))
            {
                item.UpdateState(CageBackgroundsViewItem.State.Owned);
            }
            // 誰のものでもないなら、薄く表示して、値段を表示する。
            else
            {
                item.UpdateState(CageBackgroundsViewItem.State.Buyable);
            }

            // Each rebuild subscribes fresh instances, and the old ones are destroyed in
            // ClearItems.
            item.clicked += this.OnItemClicked;

            ++i;
        }
    }

    private void ClearItems()
    {
        foreach (var item in _items)
        {
            Object.Destroy(item.gameObject);
        }

        _items.Clear();
    }

    /// <summary>
    /// Money is compared with the price before the confirmation dialog opens. The price is
    /// consumed, the item is marked owned and the background is changed only when the dialog closes
    /// with isOK.
    /// </summary>
    private void OnItemClicked(object sender, System.EventArgs e)
    {
        var item = (CageBackgroundsViewItem) sender;
        var cageItem = CageItemsDataExtensions.GetBackground(this.cageItemsData);
        var metadata = AppSettingsManager.cachedSettings.cageItems["Background"][item.id];

        // もしセットしていたら、何もしない。
        if (cageItem.current == item.id)
        {
            return;
        }

        // アイテムがまだ置けないなら、その旨を表示する。
        if (metadata.unlockLevel > DataFinder.Cached<ILevelData>().level)
        {
            var messageDialog = DialogManager.finder.cached.ShowDialog<MessageDialog>();
            messageDialog.text = string.Format(Localization.Get("CAGE_ITEM_LOCKED"), metadata.unlockLevel);
            return;
        }

        // もし持っているなら、セットする。
        if (cageItem.IsItemOwned(item.id))
        {
            this.ChangeBackground(item.id);
            return;
        }

        // もしお金が足りないなら、その旨を表示する。
        if (CountableItemsDataExtensions.Money(DataFinder.Cached<ICountableItemsData>()).count < metadata.price)
        {
            var messageDialog = DialogManager.finder.cached.ShowDialog<MessageDialog>();
            messageDialog.text = Localization.Get("CAGE_ITEM_NOT_ENOUGH_MONEY");
            return;
        }

        // Uses the same CAGE_ plus upper-cased id key as the item's name label.
        var label = Localization.Get("CAGE_" + item.id.ToUpper());
        var confirmDialog = DialogManager.finder.cached.ShowDialog<ConfirmationDialog>();
        confirmDialog.text = string.Format(
            Localization.Get("CAGE_ITEM_PURCHASE_CONFIRMATION_FORMAT"),
            label
        );
        confirmDialog.dialog.closed += delegate {
            if (confirmDialog.isOK)
            {
                CountableItemsDataExtensions.Money(DataFinder.Cached<ICountableItemsData>()).Consume(metadata.price);
                cageItem.MakeItemAsOwned(item.id);
                this.ChangeBackground(item.id);
            }
        };
    }
}

/*
 * Builds a tabbed grid of cage items. Each tab change rebuilds every cell from the app settings
 * for that tab's item type, sorted by number, and paints each cell as selected, locked, owned or
 * buyable. Clicking a cell re-checks the same conditions to place an owned item, buy one with
 * money after a confirmation dialog, or explain why it can't. Placing or buying sets the type's
 * current item and rebuilds the grid so all cell states refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CageItemsView : MonoBehaviour
{
    const string PURCHASE_CONFIRMATION_FORMAT_LOCALIZATION_KEY = "CAGE_ITEM_PURCHASE_CONFIRMATION_FORMAT";
    const string PLACE_CONFIRMATION_LOCALIZATION_KEY = "CAGE_ITEM_PLACE_CONFIRMATION";
    const string NOT_ENOUGH_MONEY = "CAGE_ITEM_NOT_ENOUGH_MONEY";

    public int columnCount;
    public int rowCount;
    public Vector3 spacing;
    public StateManager tabsPrefab;
    public CageItemsViewItem itemPrefab;
    public Transform tabsRoot, itemsRoot;
    public UISprite[] tabFrames;

    StateManager _tabs;
    List<CageItemsViewItem> _items = new List<CageItemsViewItem>();
    public IEnumerable<CageItemsViewItem> items { get { return _items; } }

    ICountableItemsData countableItemsData { get { return DataFinder.Cached<ICountableItemsData>(); } }
    ICageItemsData cageItemsData { get { return DataFinder.Cached<ICageItemsData>(); } }

    void Awake()
    {
        // Tab changes are the only outside trigger for UpdateItems; the grid rebuilds itself after
        // a placement or purchase.
        _tabs = (StateManager)Instantiate(tabsPrefab);
        _tabs.transform.parent = tabsRoot;
        _tabs.transform.localPosition = Vector3.zero;
        _tabs.transform.localScale = Vector3.one;
        _tabs.stateChanged += OnTabChanged;
    }

    void OnTabChanged(object sender, StateChangedEventArgs e)
    {
        var tabs = (StateManager)sender;
        var state = tabs.current.GetComponent<CageItemsViewTabState>();
        UpdateItems(state.itemType);

        // The frame at the chosen tabIndex turns red and draws above the others at depth 2; every
        // other frame is orange at depth 1.
        for (var i = 0; i < tabFrames.Length; i++)
        {
            tabFrames[i].spriteName = (i == state.tabIndex ? "tab_frame_red" : "tab_frame_orange");
            tabFrames[i].depth = (i == state.tabIndex ? 2 : 1);
        }

        // No switch sound plays when the tabs had no previous state.
        if (e.from != null)
            PlaySound("Switch Sound");
    }

    void UpdateItems(string type)
    {
        // Every call destroys and recreates all rowCount × columnCount cells, so click handlers
        // attached in earlier builds go away with their objects.
        ClearItems();

        var sorted = AppSettingsManager.cachedSettings.cageItems
            [type].Values.OrderBy(m => m.number).ToArray();

        var itemType = cageItemsData.GetItemType(type);

        // index walks the cells row by row: with 4 columns, row 1 column 2 is index 6 and shows
        // the seventh item by number. Cells past the last item are still created but deactivated.
        var index = 0;
        for (var row = 0; row < rowCount; row++)
            for (var column = 0; column < columnCount; column++)
            {
                var itemView = CreateItem(column, row);
                _items.Add(itemView);

                if (index < sorted.Length)
                {
                    var metadata = sorted[index];

                    itemView.gameObject.SetActive(true);
                    itemView.metadata = metadata;
                    itemView.RefreshThumbnail();

                    // The order sets precedence: the placed item shows as Selected even if its
                    // unlock level is above the player's level, and a locked item shows as Locked
                    // even if owned.
                    if (itemType.current == metadata.id)
                        itemView.UpdateState(CageItemsViewItem.State.Selected);
                    else if (metadata.unlockLevel > DataFinder.Cached<ILevelData>().level)
                        itemView.UpdateState(CageItemsViewItem.State.Locked);
                    else if (itemType.IsItemOwned(metadata.id))
                        itemView.UpdateState(CageItemsViewItem.State.Owned);
                    else
                        itemView.UpdateState(CageItemsViewItem.State.Buyable);

                    // The handler captures this cell's metadata and the tab's type string, so the
                    // rebuild it triggers redraws the same tab.
                    itemView.selected += delegate(object sender, EventArgs e)
                    {
                        var item = (CageItemsViewItem)sender;
                        var selectedID = item.metadata.id;

                        // Ignore already placed item.
                        if (itemType.current == selectedID) return;

                        // Conditions are checked again at click time, in the same order used to
                        // paint the state.
                        if (metadata.unlockLevel > DataFinder.Cached<ILevelData>().level)
                        {
                            var messageDialog = DialogManager.finder.cached.ShowDialog<MessageDialog>();
                            messageDialog.text = string.Format(Localization.Get("CAGE_ITEM_LOCKED"), metadata.unlockLevel);
                            PlaySound("Locked Sound");
                        }
                        else if (itemType.IsItemOwned(selectedID))
                        {
                            itemType.current = selectedID;
                            UpdateItems(type);
                            PlaySound("Switch Sound");
                        }
                        else if (countableItemsData.Money().count >= metadata.price)
                        {
                            ShowPurchaseConfirmation(metadata, bought =>
                            {
                                if (bought)
                                {
                                    countableItemsData.Money().Consume(metadata.price);
                                    itemType.MakeItemAsOwned(selectedID);
                                    itemType.current = selectedID;
                                    UpdateItems(type);
                                }
                            });
                            PlaySound("Switch Sound");
                        }
                        else
                        {
                            ShowCannotAfford();
                            PlaySound("Switch Sound");
                        }

                    };
                }
                else
                    itemView.gameObject.SetActive(false);
                index++;
            }
    }

    void PlaySound(string soundName)
    {
        // The sound prefab is loaded from Resources under "SE/" and destroyed once its clip length
        // has passed.
        var sound = (GameObject)Instantiate(Resources.Load("SE/" + soundName, typeof(GameObject)));
        Destroy(sound, sound.audio.clip.length);
    }

    void ClearItems()
    {
        foreach (var item in _items)
            Destroy(item.gameObject);
        _items.Clear();
    }

    void ShowPurchaseConfirmation(CageItemMetadata metadata, Action<bool> onBought)
    {
        // The item name key is built as "{type}_{id}_NAME" from the metadata.
        var itemName = Localization.Get(string.Format("{0}_{1}_NAME", metadata.type, metadata.id));
        var text = string.Format(Localization.Get(PURCHASE_CONFIRMATION_FORMAT_LOCALIZATION_KEY), itemName);
        var confirmDialog = DialogManager.finder.cached.ShowDialog<ConfirmationDialog>();
        confirmDialog.text = text;
        // The callback fires when the dialog closes, with true only when the player chose OK.
        confirmDialog.dialog.closed += delegate { onBought(confirmDialog.isOK); };
    }

    void ShowCannotAfford()
    {
        var messageDialog = DialogManager.finder.cached.ShowDialog<MessageDialog>();
        messageDialog.text = Localization.Get(NOT_ENOUGH_MONEY);
    }

    CageItemsViewItem CreateItem(int x, int y)
    {
        var item = (CageItemsViewItem)Instantiate(itemPrefab);
        item.x = x;
        item.y = y;
        item.transform.parent = itemsRoot;
        // The Vector2 converts with z = 0, so spacing.z never applies: spacing (100, -120, 0) at
        // column 2, row 1 gives (200, -120, 0).
        item.transform.localPosition = Vector3.Scale(spacing, new Vector2(x, y));
        item.transform.localScale = Vector3.one;
        return item;
    }
}

/*
 * Displays one cage background entry. Its frame and tag colour, tag text, lock and check marks and
 * thumbnail tint follow one of four states, and it passes clicks on through the clicked event with
 * itself as sender.
 */
using UnityEngine;

public class CageBackgroundsViewItem : MonoBehaviour
{
    #region Type

    public enum State
    {
        Selected,
        Owned,
        Buyable,
        Locked,
    }

    #endregion

    #region Monobehaviour

    public string id;

    public UISprite thumbnailSprite;
    public UISprite frameSprite;
    public UISprite tagSprite;
    public UILabel nameLabel;
    public UILabel tagLabel;
    public UISprite lockedSprite;
    public UISprite checkedSprite;

    #endregion

    #region Events

    public event System.EventHandler clicked;

    #endregion

    /// <summary>
    /// Buyable and Locked read this item's metadata by id, so id must be set and present under
    /// "Background" in the settings before this is called.
    /// </summary>
    public void UpdateState(State state)
    {
        if (state == State.Selected)
        {
            this.ChangeColor("Red");
            tagLabel.text = string.Empty;
            lockedSprite.enabled = false;
            checkedSprite.enabled = true;
            thumbnailSprite.color = Color.white;
        }
        else if (state == State.Owned)
        {
            this.ChangeColor("Blue");
            tagLabel.text = Localization.Get("SHOP_ITEM_PLACABLE");
            lockedSprite.enabled = false;
            checkedSprite.enabled = false;
            thumbnailSprite.color = Color.white;
        }
        else if (state == State.Buyable)
        {
            this.ChangeColor("Orange");
            var metadata = AppSettingsManager.cachedSettings.cageItems["Background"][this.id];
            // Shows the price with group separators from the current culture, for example 1500
            // becomes "1,500 PP" under an English culture.
            tagLabel.text = string.Format("{0:N0} PP", metadata.price);
            lockedSprite.enabled = false;
            checkedSprite.enabled = false;
            thumbnailSprite.color = Color.white;
        }
        else if (state == State.Locked)
        {
            this.ChangeColor("Orange");
            var metadata = AppSettingsManager.cachedSettings.cageItems["Background"][this.id];
            tagLabel.text = "Lv. " + metadata.unlockLevel;
            lockedSprite.enabled = true;
            checkedSprite.enabled = false;
            // Only the Locked state tints the thumbnail grey; the other states reset it to white.
            thumbnailSprite.color = Color.grey;
        }
    }

    protected void OnClicked(System.EventArgs e)
    {
        if (this.clicked != null) this.clicked(this, e);
    }

    private void OnClick()
    {
        // Forwards a click to the clicked subscribers with empty event arguments.
        this.OnClicked(System.EventArgs.Empty);
    }

    /// <summary>
    /// Builds sprite names from the colour, for example "Red" gives "Frame_Red" and "Tag_Red".
    /// </summary>
    private void ChangeColor(string color)
    {
        frameSprite.spriteName = "Frame_" + color;
        tagSprite.spriteName = "Tag_" + color;
    }
}

/*
 * One cell of the cage item grid. It shows the item's thumbnail through a StateManager keyed by
 * item type, colours its frame and tag by state, and raises selected when clicked. The Locked
 * state greys the thumbnail and swaps in a shadow atlas. It keeps a closure that restores the
 * original atlas, and that closure runs at the next UpdateState or on destroy.
 */
using System;
using UnityEngine;

public class CageItemsViewItem : MonoBehaviour
{
    public enum State
    {
        Selected, Owned, Buyable, Locked,
    }

    public StateManager thumbnailsPrefab;
    public UISprite frameSprite, tagSprite;
    public UILabel tagLabel;
    public UISprite lockedSprite, checkedSprite;
    public int x, y;

    public event EventHandler selected;

    StateManager _thumbnails;
    CageItemMetadata _metadata;

    public CageItemMetadata metadata
    {
        get { return _metadata; }
        set { _metadata = value; }
    }

    public void RefreshThumbnail()
    {
        // Relies on Awake having created _thumbnails and on metadata being set; the thumbnail's
        // sprite name is the item id.
        _thumbnails.ChangeState(_metadata.type);
        _thumbnails.current.GetComponent<UISprite>().spriteName = _metadata.id;
    }

    /// <summary>
    /// Non-null only while the Locked state's shadow atlas is in use.
    /// </summary>
    Action _disposeShadowAtlas;

    public void UpdateState(State state)
    {
        // Releasing first means that moving from Locked to any other state puts the original atlas
        // back before the new look is applied.
        DisposeShadowAtlas();

        if (state == State.Selected)
        {
            ChangeColor("Red");
            tagLabel.text = string.Empty;
            lockedSprite.enabled = false;
            checkedSprite.enabled = true;
            _thumbnails.current.GetComponent<UISprite>().color = Color.white;
        }
        else if (state == State.Owned)
        {
            ChangeColor("Blue");
            tagLabel.text = Localization.Get("SHOP_ITEM_PLACABLE");
            lockedSprite.enabled = false;
            checkedSprite.enabled = false;
            _thumbnails.current.GetComponent<UISprite>().color = Color.white;
        }
        else if (state == State.Buyable)
        {
            ChangeColor("Orange");
            // The price is shown as a whole number with group separators, e.g. 1500 becomes "1,500
            // PP" under an English culture.
            tagLabel.text = string.Format("{0:N0} PP", _metadata.price);
            lockedSprite.enabled = false;
            checkedSprite.enabled = false;
            _thumbnails.current.GetComponent<UISprite>().color = Color.white;
        }
        else if (state == State.Locked)
        {
            ChangeColor("Orange");
            tagLabel.text = "Lv. " + _metadata.unlockLevel;
            lockedSprite.enabled = true;
            checkedSprite.enabled = false;

            var thumbnail = _thumbnails.current.GetComponent<UISprite>();
            thumbnail.color = Color.grey;
            // The cleanup for the new atlas is stored, and the next UpdateState or OnDestroy
            // releases it and puts the original atlas back.
            var originalAtlas = thumbnail.atlas;
            Action disposeShadowAtlas;
            thumbnail.atlas = ShadowAtlas.Create(originalAtlas, out disposeShadowAtlas);
            // The closure restores the atlas captured before the swap, then releases the shadow
            // one.
            _disposeShadowAtlas = () => { thumbnail.atlas = originalAtlas; disposeShadowAtlas(); };
        }
    }

    protected virtual void OnSelected(EventArgs e)
    {
        if (selected != null)
            selected(this, e);
    }

    void Awake()
    {
        _thumbnails = (StateManager)Instantiate(thumbnailsPrefab);
        _thumbnails.transform.parent = frameSprite.transform;
        _thumbnails.transform.localScale = Vector3.one;
    }

    void OnDestroy()
    {
        DisposeShadowAtlas();
    }

    void DisposeShadowAtlas()
    {
        if (_disposeShadowAtlas != null)
        {
            _disposeShadowAtlas();
            // Cleared so that a second call does nothing.
            _disposeShadowAtlas = null;
        }
    }

    void OnClick()
    {
        OnSelected(EventArgs.Empty);
    }

    void ChangeColor(string color)
    {
        frameSprite.spriteName = "Frame_" + color;
        tagSprite.spriteName = "Tag_" + color;
    }
}

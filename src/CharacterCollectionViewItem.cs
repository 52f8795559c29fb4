/*
 * One character cell. Show stores the character, draws its idle sprite with a locked flag when it
 * is not unlocked, and sets the short name or a locked placeholder. Clicking sends an analytics
 * event, then raises clicked. The sprite cleanup action is passed by ref so MakeIdleSprite can
 * update it, and it runs on destroy.
 */
using System;
using UnityEngine;

public class CharacterCollectionViewItem : MonoBehaviour
{
    public event EventHandler clicked;

    public UISprite characterSprite;
    public UILabel nameLabel;

    CharacterMetadata _character;
    Action _cleanIdleSprite;

    public CharacterMetadata character { get { return _character; } }

    public void Show(CharacterMetadata character)
    {
        _character = character;

        var characterData = DataFinder.Cached<ICharacterData>();
        var unlocked = characterData.IsCharacterUnlocked(character.id);
        CharacterAtlases.MakeIdleSprite(characterSprite, _character.id, !unlocked, ref _cleanIdleSprite);
        nameLabel.text = unlocked ? Localization.Get(_character.shortDisplayNameLocalizationKey) : Localization.Get("COLLECTION_LOCKED_NAME");
    }

    protected virtual void OnClicked(EventArgs e)
    {
        if (clicked != null)
        {
            clicked(this, e);
        }
    }

    void OnClick()
    {
        GA.TrackEvent("CollectionView", "ItemClicked", _character.id, 0);
        OnClicked(EventArgs.Empty);
    }

    void OnDestroy()
    {
        if (_cleanIdleSprite != null)
            _cleanIdleSprite();
    }
}

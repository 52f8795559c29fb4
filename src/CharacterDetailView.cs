/*
 * Fills the character detail screen with the idle sprite and animation, the full name and the
 * description. A locked character gets "???" placeholders and a stopped animation instead. An
 * optional evolution requirements view, loaded from a configured Resources path in Awake, is shown
 * the same character. SNS buttons under this object get the character's texture and message only
 * when it is unlocked. Show depends on Awake having collected those buttons.
 */
using System;
using UnityEngine;

public class CharacterDetailView : MonoBehaviour
{
    public UISprite hamsterSprite;
    public UILabel hamsterNameLabel;
    public UILabel hamsterDescriptionLabel;
    public UILabel shareLabel;
    public Transform evolutionRequirementsViewLocator;

    IEvolutionRequirementsView _evolutionRequirementsView;
    SNSButton[] _snsButtons;
    Action _cleanIdleSprite;

    public void Back()
    {
        ScreenManager.finder.cached.GoToLastView();
    }

    public void Show(CharacterMetadata character)
    {
        var characterData = DataFinder.Cached<ICharacterData>();
        var unlocked = characterData.IsCharacterUnlocked(character.id);
        // The cleanup is passed by ref so MakeIdleSprite can update it; OnDestroy runs whatever
        // cleanup is held at the end.
        CharacterAtlases.MakeIdleSprite(hamsterSprite, character.id, !unlocked, ref _cleanIdleSprite);
        if (unlocked)
        {
            var animator = hamsterSprite.GetComponent<CharacterAnimator>();
            animator.character = character;
            animator.PlayAnimation("Idle");

            hamsterSprite.GetComponent<UISpriteAnimation>().enabled = true;
        }
        else
        {
            hamsterSprite.GetComponent<UISpriteAnimation>().enabled = false;
        }
        hamsterNameLabel.text = unlocked ? Localization.Get(character.fullDisplayNameLocalizationKey) : "???";
        hamsterDescriptionLabel.text = unlocked ? Localization.Get(character.descriptionLocalizationKey) : "???";
        shareLabel.enabled = unlocked;

        // This is null when the prefab at the settings path did not load, and then requirements
        // are skipped.
        if (_evolutionRequirementsView != null)
        {
            _evolutionRequirementsView.Show(character);
        }

        foreach (var snsButton in _snsButtons)
        {
            if (snsButton != null)
            {
                if (unlocked)
                {
                    snsButton.gameObject.SetActive(true);
                    snsButton.texture = CharacterSNSTextures.GetTexture(character);
                    snsButton.message = Localization.Get("DETAIL_VIEW_SNS_MESSAGE");
                }
                else
                {
                    // Locked characters hide the buttons and clear their texture and message, so
                    // nothing from a previously shown character remains.
                    snsButton.gameObject.SetActive(false);
                    snsButton.texture = null;
                    snsButton.message = string.Empty;
                }
            }
        }
    }

    void Awake()
    {
        _evolutionRequirementsView = CreateEvolutionRequirementsView();
        _snsButtons = GetComponentsInChildren<SNSButton>();
    }

    void OnDestroy()
    {
        if (_cleanIdleSprite != null)
            _cleanIdleSprite();
    }

    IEvolutionRequirementsView CreateEvolutionRequirementsView()
    {
        var viewPath = AppSettingsManager.cachedSettings.assetPathsSettings.evolutionRequirementsView;
        var prefab = Resources.Load(viewPath, typeof(GameObject));
        if (prefab)
        {
            var go = (GameObject)Instantiate(prefab);
            go.transform.parent = evolutionRequirementsViewLocator;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            // The component is looked up by interface type, so any component on the prefab root
            // that implements IEvolutionRequirementsView works; if none does, null is returned.
            return (IEvolutionRequirementsView)go.GetComponent(typeof(IEvolutionRequirementsView));
        }
        return null;
    }
}

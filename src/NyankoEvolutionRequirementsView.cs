/*
 * Shows the three cage items a cat needs in order to evolve. An item is drawn with a shadow atlas
 * when its unlock level is above the player's level. Show expects CatMetadata and looks each item
 * up by id in the settings. Each shadow atlas hands back a dispose action, which OnDestroy runs
 * once.
 */
using System;
using UnityEngine;


public class NyankoEvolutionRequirementsView : MonoBehaviour, IEvolutionRequirementsView {
    public UILabel items;
    public UISprite ball;
    public UISprite tower;
    public UISprite litterbox;

    /// <summary>
    /// Set only when a shadow atlas is created for that slot; otherwise it stays null.
    /// </summary>
    private Action disposeBallShadowAtlas;
    private Action disposeTowerShadowAtlas;
    private Action disposeLitterboxShadowAtlas;

    private AppSettings settings {
        get { return AppSettingsManager.cachedSettings; }
    }

    private ICageItemsData cageItemsData {
        get { return DataFinder.Cached<ICageItemsData>(); }
    }

    private ILevelData levelData {
        get { return DataFinder.Cached<ILevelData>(); }
    }

    public void Show(CharacterMetadata character) {
        // A direct cast, so metadata that is not CatMetadata throws InvalidCastException.
        var catCharacter = (CatMetadata)character;

        items.text = Localization.Get("DETAIL_REQUIRE_CAGE_ITEMS");

        // Locked means the unlock level is strictly above the current level: an item unlocking at
        // 10 shows normally at level 10 and shadowed at level 9.
        var isBallLocked = settings.cageItems["Ball"][catCharacter.evolutionBall].unlockLevel > levelData.level;
        var isTowerLocked = settings.cageItems["Tower"][catCharacter.evolutionTower].unlockLevel > levelData.level;
        var isLitterboxLocked = settings.cageItems["Litterbox"][catCharacter.evolutionLitterbox].unlockLevel > levelData.level;

        if (isBallLocked) {
            ball.atlas = ShadowAtlas.Create(NyankoCageItemAtlases.GetBallAtlas(), out disposeBallShadowAtlas);
        } else {
            ball.atlas = NyankoCageItemAtlases.GetBallAtlas();
        }
        // The sprite name is the same id in either atlas, so the atlas alone decides between the
        // shadow and normal look.
        ball.spriteName = catCharacter.evolutionBall;

        if (isTowerLocked) {
            tower.atlas = ShadowAtlas.Create(NyankoCageItemAtlases.GetTowerAtlas(), out disposeTowerShadowAtlas);
        } else {
            tower.atlas = NyankoCageItemAtlases.GetTowerAtlas();
        }
        tower.spriteName = catCharacter.evolutionTower;

        if (isLitterboxLocked) {
            litterbox.atlas = ShadowAtlas.Create(NyankoCageItemAtlases.GetLitterboxAtlas(), out disposeLitterboxShadowAtlas);
        } else {
            litterbox.atlas = NyankoCageItemAtlases.GetLitterboxAtlas();
        }
        litterbox.spriteName = catCharacter.evolutionLitterbox;
    }

    private void OnDestroy() {
        // Each dispose action is cleared after it runs so that it cannot run twice.
        if (disposeBallShadowAtlas != null) {
            disposeBallShadowAtlas();
            disposeBallShadowAtlas = null;
        }

        if (disposeTowerShadowAtlas != null) {
            disposeTowerShadowAtlas();
            disposeTowerShadowAtlas = null;
        }

        if (disposeLitterboxShadowAtlas != null) {
            disposeLitterboxShadowAtlas();
            disposeLitterboxShadowAtlas = null;
        }
    }
}

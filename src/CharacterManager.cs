/*
 * Tracks which character is current. It reads the id from saved character data and resolves it
 * through the app settings table. ChangeCharacter unlocks, selects and saves a new character, and
 * refreshes the character on the Home screen at once.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour
{
    public static readonly ComponentFinderWithTag<CharacterManager> finder = new ComponentFinderWithTag<CharacterManager>("CharacterManager");

    public CharacterMetadata current
    {
        // An id missing from the characters table makes this throw KeyNotFoundException.
        get { return AppSettingsManager.cachedSettings.characters[characterData.current]; }
    }

    public bool isCurrentCharacterNew
    {
        get { return _isCurrentCharacterNew; }
    }

    ICharacterData characterData
    {
        get { return DataFinder.Cached<ICharacterData>(); }
    }

    bool _isCurrentCharacterNew;

    public void ChangeCharacter(string characterId)
    {
        // True when the character was not unlocked before this change.
        _isCurrentCharacterNew = !characterData.IsCharacterUnlocked(characterId);

        // Unlocking must come after the newness check, otherwise that flag would always be false.
        characterData.UnlockCharacter(characterId);
        characterData.current = characterId;
        SaveManager.finder.cached.Save();

        // ホーム画面中なら、即座に見た目を変える
        var screenManager = ScreenManager.finder.cached;
        if (screenManager.stateManager.currentStateName == "Home")
        {
            var character = Character.finder.cached;
            character.animator.character = finder.cached.current;
            character.animator.PlayAnimation("Idle");
        }
    }
}

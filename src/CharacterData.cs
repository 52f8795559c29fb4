/*
 * Keeps the selected character id and the list of unlocked character ids in the "character" table
 * of the saved game dictionary. Both fall back to the configured default character, so before any
 * save the default is current and is the only unlocked character.
 */
using System.Collections;
using UnityEngine;

public class CharacterData : MonoBehaviour, ICharacterData
{
    private static AppSettings settings { get { return AppSettingsManager.cachedSettings; } }
    private static IDictionary game { get { return SaveManager.finder.cached.storage.game; } }
    private static IDictionary character
    {
        get { return (IDictionary)game.SetDefault("character", () => new Hashtable()); }
    }

    public string current
    {
        // A missing "current" entry falls back to the default character; the setter writes the key
        // directly.
        get { return (string)character.SetDefault("current", () => settings.defaultCharacter); }
        set { character["current"] = value; }
    }

    private IList unlockedCharacters
    {
        // A new list starts out holding the default character, so that character always counts as
        // unlocked in fresh data.
        get { return (IList)character.SetDefault("unlocked_characters", () => new ArrayList() { settings.defaultCharacter }); }
    }

    #region ICharacterData implementations

    public bool IsCharacterUnlocked(string characterId)
    {
        return unlockedCharacters.Contains(characterId);
    }

    public void UnlockCharacter(string characterId)
    {
        // Checks before adding, so repeated unlocks keep each id in the list only once.
        if (!IsCharacterUnlocked(characterId)) unlockedCharacters.Add(characterId);
    }

    #endregion
}

/*
 * Stores the character's level and experience in the saved game dictionary. These use the same
 * "character" table that CharacterData uses.
 */
using System;
using System.Collections;
using UnityEngine;

public class LevelData : MonoBehaviour, ILevelData
{
    private static AppSettings settings { get { return AppSettingsManager.cachedSettings; } }
    private static IDictionary game { get { return SaveManager.finder.cached.storage.game; } }
    private static IDictionary character
    {
        // The same table as CharacterData, so "level" and "exp" sit next to "current" and
        // "unlocked_characters".
        get { return (IDictionary)game.SetDefault("character", () => new Hashtable()); }
    }

    public int level
    {
        // A missing level reads as 1 and missing experience reads as 0.
        get { return Convert.ToInt32(character.SetDefault("level", () => 1)); }
        set { character["level"] = value; }
    }

    public int exp
    {
        get { return Convert.ToInt32(character.SetDefault("exp", () => 0)); }
        set { character["exp"] = value; }
    }
}

/*
 * Implements ICharacterData over a public field that Unity serializes, so the current id can be
 * set in the inspector. Every character reports as locked, and unlock requests do nothing.
 */
using UnityEngine;

public class CharacterDataStub : MonoBehaviour, ICharacterData
{
    public string _current;

    #region ICharacterData implementation

    public string current
    {
        get { return _current; }
        set { _current = value; }
    }

    public bool IsCharacterUnlocked(string characterId)
    {
        return false;
    }

    public void UnlockCharacter(string characterId)
    {
    }

    #endregion
}

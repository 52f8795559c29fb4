/// <summary>
/// The current character and the unlocked ones.
/// </summary>
public interface ICharacterData
{
    string current { get; set; }
    bool IsCharacterUnlocked(string characterId);
    void UnlockCharacter(string characterId);
}

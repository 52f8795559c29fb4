/// <summary>
/// Message of a level-up dialog; LevelUpDialog shows the message state of the same name.
/// </summary>
public enum LevelUpMessageType
{
    LevelUp,
    Evolution,
}

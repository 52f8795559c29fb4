/// <summary>
/// A character's behaviour, switching the character's states.
/// </summary>
public interface ICharacterAI
{
    StateManager stateManager { get; }
}

/// <summary>
/// Shows what a character needs to evolve.
/// </summary>
public interface IEvolutionRequirementsView
{
    void Show(CharacterMetadata character);
}

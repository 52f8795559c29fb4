/// <summary>
/// A tutorial phase; TutorialManager resumes at the lowest order not below the saved progress.
/// </summary>
public interface ITutorialPhase
{
    int order { get; }
}

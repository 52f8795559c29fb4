/// <summary>
/// Tutorial progress (the order of the phase to resume).
/// </summary>
public interface ITutorialData
{
    int progress { get; set; }
}

/// <summary>
/// The player's level and experience.
/// </summary>
public interface ILevelData
{
    int level { get; set; }
    int exp { get; set; }
}

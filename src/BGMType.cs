/// <summary>
/// Background music; BGMManager's AudioSource objects are named after these.
/// </summary>
public enum BGMType
{
    Main,
    Field,
    Fever,
}

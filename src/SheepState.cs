/// <summary>
/// State of a sheep on the field; saved by name.
/// </summary>
public enum SheepState
{
    Woolly,
    Naked,
}

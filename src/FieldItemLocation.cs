/// <summary>
/// Represents the location of a FieldItem in a Field.
/// </summary>
public class FieldItemLocation
{
    /// <summary>
    /// Immutable: x and y are set only in the constructor.
    /// </summary>
    int _x;
    int _y;

    /// <summary>
    /// Constructs a new instance of FieldItemLocation.
    /// </summary>
    /// <param name="x">X parameter of the location.</param>
    /// <param name="y">Y parameter of the location</param>
    public FieldItemLocation(int x, int y)
    {
        _x = x;
        _y = y;
    }

    /// <summary>
    /// Gets X parameter for this location.
    /// </summary>
    public int x { get { return _x; } }

    /// <summary>
    /// Gets Y parameter for this location.
    /// </summary>
    public int y { get { return _y; } }
}

using System.Collections;

/// <summary>
/// Ids of products that can no longer be purchased.
/// </summary>
public interface IIAPData
{
    IList unpurchasableProducts { get; }
}

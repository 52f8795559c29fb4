using System.Collections;

/// <summary>
/// Current and owned cage items by type.
/// </summary>
public interface ICageItemsData
{
    string GetCurrentItem(string type);
    void SetCurrentItem(string type, string id);
    IList GetOwnedItems(string type);
}

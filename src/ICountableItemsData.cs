/// <summary>
/// Item counts by type (CountableItemsData saves them, CountableItemsDataStub holds none).
/// </summary>
public interface ICountableItemsData
{
    int GetItemCount(string type);
    void SetItemCount(string type, int count);
}

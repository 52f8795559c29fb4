/// <summary>
/// A product of an IStore.
/// </summary>
public interface IStoreProduct
{
    string id { get; }
    string title { get; }
    string description { get; }
    string price { get; }
    void Buy();
}

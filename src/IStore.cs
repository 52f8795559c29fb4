/// <summary>
/// A platform store (AndroidStore, IOSStore, EditorStore).
/// </summary>
public interface IStore
{
    bool ready { get; }
    IStoreProduct GetProduct(string id);
    void RefreshProducts();
}

/// <summary>
/// Extension that fetches the countable item keyed "wool" from the data.
/// </summary>
public static class NyankoCountableItems {
    public static CountableItem Wool(this ICountableItemsData data) {
        return data.GetItem("wool");
    }
}

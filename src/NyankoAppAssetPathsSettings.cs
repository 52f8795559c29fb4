/// <summary>
/// Asset path settings whose root folder is the fixed string "Nyanko App".
/// </summary>
public class NyankoAppAssetPathsSettings : AssetPathsSettings {
    public override string root {
        get { return "Nyanko App"; }
    }
}

/*
 * Fills the AppSettings overrides with Nyanko settings objects, each created once per instance and
 * returned from its property. It also fixes the store link, the AI class name and the ad
 * parameters. It builds evolution requirements from the current level and cage items, and picks a
 * debug GUI control by screen type.
 */
using UnityEngine;


public class NyankoAppSettings : AppSettings {
    public override CageItemsSettings cageItemsSettings {
        get { return _cageItemsSettings; }
    }
    /// <summary>
    /// The field initializer creates this object once, when NyankoAppSettings is constructed; the
    /// other settings fields work the same way.
    /// </summary>
    private NyankoCageItemsSettings _cageItemsSettings = new NyankoCageItemsSettings();

    public override LevelSettings levelSettings {
        get { return _levelSettings; }
    }
    private NyankoLevelSettings _levelSettings = new NyankoLevelSettings();

    public override FieldSettings fieldSettings {
        get { return _fieldSettings; }
    }
    private NyankoFieldSettings _fieldSettings = new NyankoFieldSettings();

    public override LoginBonusSettings loginBonusSettings {
        get { return _loginBonusSettings; }
    }
    private NyankoLoginBonusSettings _loginBonusSettings = new NyankoLoginBonusSettings();

    public override AssetPathsSettings assetPathsSettings {
        get { return _assetPathsSettings; }
    }
    private NyankoAppAssetPathsSettings _assetPathsSettings = new NyankoAppAssetPathsSettings();

    public override IAPSettings iapSettings {
        get { return _iapSettings; }
    }
    private NyankoIAPSettings _iapSettings = new NyankoIAPSettings();

    public override string lineStoreURL {
        get { return "http://line.me/S/sticker/1039795"; }
    }
    
    /// <summary>
    /// Returned as a class name string, not as a type.
    /// </summary>
    public override string characterAIClassName {
        get { return "CatAI"; }
    }

    /// <summary>
    /// Reads the level and the current Ball, Tower and Litterbox ids from cached data at call time,
    /// so the result reflects the state when called.
    /// </summary>
    public override EvolutionRequirements GetEvolutionRequirements() {
        var levelData = DataFinder.Cached<ILevelData>();
        var cageItems = DataFinder.Cached<ICageItemsData>();
        return new CatEvolutionRequirements(
            levelData.level,
            cageItems.Ball().current,
            cageItems.Tower().current,
            cageItems.Litterbox().current);
    }

    /// <summary>
    /// Always returns true, with a fixed app name and a null version.
    /// </summary>
    public override bool GetAdControllerParameters(out string appName, out string version) {
        appName = "afrocat";
        version = null;
        return true;
    }

    /// <summary>
    /// Any type other than "Home" or "Field" gets a newly created empty control.
    /// </summary>
    public override DebugGUI.Control GetDebugGUIControl(string type) {
        if (type == "Home") {
            return NyankoHomeDebugGUIProvider.GetControl();
        }

        if (type == "Field") {
            return NyankoFieldDebugGUIProvider.GetControl();
        }
        
        return new DebugGUI.Control();
    }
}

/*
 * Holds app-wide configuration. The constructor loads character, cage item, field item and field
 * product metadata from Resources into lookup tables keyed by id. Virtual members supply default
 * settings objects and values that a game-specific subclass overrides. Each settings property
 * builds a fresh object on every read, so no state is kept between reads. The small classes that
 * follow are those defaults: a fixed level curve, item type names, empty bonuses, no IAP products,
 * and members that throw until overridden.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;

public abstract class AppSettings
{
    Dictionary<string, CharacterMetadata> _characters;
    Dictionary<string, Dictionary<string, CageItemMetadata>> _cageItems;
    Dictionary<string, FieldItemMetadata> _fieldItems;
    Dictionary<string, FieldProductMetadata> _fieldProducts;
    
    public AppSettings()
    {
        _characters = new Dictionary<string, CharacterMetadata>();
        // Dictionary.Add throws on a repeated id, so two assets sharing an id make construction
        // fail.
        foreach (CharacterMetadata cm in Resources.LoadAll("Characters", typeof(CharacterMetadata)))
        {
            _characters.Add(cm.id, cm);
        }
        
        _cageItems = new Dictionary<string, Dictionary<string, CageItemMetadata>>();
        foreach (CageItemMetadata cm in Resources.LoadAll("Cage Items", typeof(CageItemMetadata)))
        {
            // Cage items are grouped by type, then by id: an item of type Background with id X
            // lands at _cageItems["Background"]["X"], and the inner table is made when the first
            // item of that type arrives.
            _cageItems.SetDefault(cm.type, () => new Dictionary<string, CageItemMetadata>()).Add(cm.id, cm);
        }
        
        _fieldItems = new Dictionary<string, FieldItemMetadata>();
        foreach (FieldItemMetadata fim in Resources.LoadAll("Field Items", typeof(FieldItemMetadata)))
        {
            _fieldItems.Add(fim.id, fim);
        }
        
        _fieldProducts = new Dictionary<string, FieldProductMetadata>();
        foreach (FieldProductMetadata fpm in Resources.LoadAll("Field Products", typeof(FieldProductMetadata)))
        {
            _fieldProducts.Add(fpm.id, fpm);
        }
    }

    public virtual LevelSettings levelSettings
    {
        get { return new LevelSettings(); }
    }

    public virtual CountableItemsSettings countableItemsSettings
    {
        get { return new CountableItemsSettings(); }
    }
    
    public virtual CageItemsSettings cageItemsSettings
    {
        get { return new CageItemsSettings(); }
    }

    public virtual FieldSettings fieldSettings
    {
        get { return new FieldSettings(); }
    }

    public virtual LoginBonusSettings loginBonusSettings
    {
        get { return new LoginBonusSettings(); }
    }
    
    public virtual AssetPathsSettings assetPathsSettings
    {
        get { return new AssetPathsSettings(); }
    }

    public virtual IAPSettings iapSettings
    {
        get { return new IAPSettings(); }
    }

    public Dictionary<string, CharacterMetadata> characters
    {
        get { return _characters; }
    }

    public Dictionary<string, Dictionary<string, CageItemMetadata>> cageItems
    {
        get { return _cageItems; }
    }

    public Dictionary<string, FieldItemMetadata> fieldItems
    {
        get { return _fieldItems; }
    }

    public Dictionary<string, FieldProductMetadata> fieldProducts
    {
        get { return _fieldProducts; }
    }

    public virtual string lineStoreURL
    {
        get { return null; }
    }

    public virtual string characterAIClassName
    {
        get { return null; }
    }

    public virtual string defaultCharacter
    {
        get { return "Normal"; }
    }

    /// <summary>
    /// Sorts all characters with their own comparison, so CharacterMetadata must be comparable or
    /// the sort throws. It returns the last character whose CanEvolve accepts the requirements,
    /// which is the highest-ordered eligible one, or null when none qualifies.
    /// </summary>
    public virtual CharacterMetadata GetEvolution(EvolutionRequirements requirements)
    {
        // 全てのキャラクターを順序付けて、進化条件を満たす最後のキャラクターを返す
        return _characters.Values.OrderBy(c => c).LastOrDefault(c => c.CanEvolve(requirements));
    }

    public virtual EvolutionRequirements GetEvolutionRequirements()
    {
        return null;
    }

    /// <summary>
    /// By default no ad controller parameters are reported, which makes AppAdControllerRequest skip
    /// its request.
    /// </summary>
    public virtual bool GetAdControllerParameters(out string appName, out string version)
    {
        appName = null;
        version = null;
        return false;
    }

    public virtual DebugGUI.Control GetDebugGUIControl(string type)
    {
        return new DebugGUI.Control();
    }
}

public class LevelSettings
{
    /// <summary>
    /// Default level curve: a cap of 99 and a flat 100 exp for every level, whatever the argument.
    /// </summary>
    public virtual int maxLevel
    {
        get { return 99; }
    }

    public virtual int GetExpForLevel(int level)
    {
        return 100;
    }
}

public class CountableItemsSettings
{
    public virtual string moneyType
    {
        get { return "money"; }
    }

    public virtual string boosterType
    {
        get { return "booster"; }
    }
}

public class CageItemsSettings
{
    public virtual string backgroundType
    {
        get { return "Background"; }
    }

    /// <summary>
    /// Resolves through DefaultId, which throws unless a subclass overrides it, so reading this on
    /// the base class always fails.
    /// </summary>
    public virtual string defaultBackgroundId
    {
        get { return DefaultId(backgroundType); }
    }

    public virtual string DefaultId(string type)
    {
        throw new System.InvalidOperationException(string.Format("No default cage item for type `{0}'!", type));
    }
}

public class FieldSettings
{
    /// <summary>
    /// The base field keeps no items: loading ignores its input and dumping returns an empty list.
    /// </summary>
    public virtual void LoadItems(Field field, IList items)
    {
        // 何もしない
    }

    public virtual IList DumpItems(Field field)
    {
        // 何もしない
        return new System.Collections.ArrayList();
    }

    public virtual FieldItemStatus CreateStatus(FieldItemMetadata metadata, System.DateTime birthtime)
    {
        // 設定する必要ないので何もしない
        return new FieldItemStatus();
    }
}

public class LoginBonusSettings
{    
    /// <summary>
    /// The base bonuses are empty tables and empty strings for any day count.
    /// </summary>
    public virtual Dictionary<string, int> GetCumulativeBonus(int days)
    {
        return new Dictionary<string, int>();
    }

    public virtual Dictionary<string, int> GetConsecutiveBonus(int days)
    {
        return new Dictionary<string, int>();
    }

    public virtual Dictionary<string, int> GetAbsenceBonus(int days)
    {
        return new Dictionary<string, int>();
    }

    public virtual string FormatCumulativeBonus(int days)
    {
        return string.Empty;
    }

    public virtual string FormatConsecutiveBonus(int days)
    {
        return string.Empty;
    }

    public virtual string FormatAbsenceBonus(int days)
    {
        return string.Empty;
    }
}

public class AssetPathsSettings
{
    /// <summary>
    /// With root left null, Path.Combine throws ArgumentNullException, so any subclass that uses
    /// evolutionRequirementsView must override root.
    /// </summary>
    public virtual string root
    {
        get { return null; }
    }

    public virtual string evolutionRequirementsView
    {
        get { return Path.Combine(root, "Evolution Requirements View"); }
    }
}

public class IAPSettings
{
    /// <summary>
    /// There are no products by default, and ApplyProduct throws for any id until overridden.
    /// </summary>
    public virtual IEnumerable<string> productIds
    {
        get { yield break; }
    }

    public virtual IEnumerable<EditorStoreProduct> productStubs
    {
        get { yield break; }
    }

    public virtual string GetSpriteName(string productId)
    {
        return "empty";
    }

    public virtual void ApplyProduct(string productId)
    {
        throw new System.InvalidOperationException();
    }
}

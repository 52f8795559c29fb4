/*
 * Keeps the list of unpurchasable product ids directly in the saved game dictionary.
 */
using System.Collections;
using UnityEngine;

public class IAPData : MonoBehaviour, IIAPData
{
    private IDictionary game { get { return SaveManager.finder.cached.storage.game; } }

    #region IIAPData implementation

    public IList unpurchasableProducts
    {
        // The key sits at the top level of the game dictionary rather than in its own table; a
        // missing entry starts as an empty list.
        get { return (IList)game.SetDefault("unpurchasableProducts", () => new ArrayList()); }
    }

    #endregion
}

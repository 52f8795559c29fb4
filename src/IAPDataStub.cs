/*
 * Implements IIAPData by returning a new empty product list on every read.
 */
using System.Collections;
using UnityEngine;

public class IAPDataStub : MonoBehaviour, IIAPData
{
    #region IIAPData implementation

    public IList unpurchasableProducts
    {
        get { return new ArrayList(); }
    }

    #endregion
}

/*
 * Implements IFieldData with no storage: reads give a new empty list and no logout time, and
 * writes are ignored.
 */
using System.Collections;
using UnityEngine;
using System;

public class FieldDataStub : MonoBehaviour, IFieldData
{
    #region IFieldData implementation
    public IList fieldItems
    {
        get { return new ArrayList(); }
        set { }
    }

    public DateTime? logoutTime
    {
        get { return null; }
        set { }
    }
    #endregion
}

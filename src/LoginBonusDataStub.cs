/*
 * Implements ILoginBonusData so that every read gives no time or zero days and every write is
 * ignored.
 */
using UnityEngine;
using System;

public class LoginBonusDataStub : MonoBehaviour, ILoginBonusData
{
    #region ILoginBonusData implementation

    public DateTime? lastUpdatedAt
    {
        get { return null; }
        set { }
    }

    public int totalLoginDays
    {
        get { return 0; }
        set { }
    }

    public int continuousLoginDays
    {
        get { return 0; }
        set { }
    }

    #endregion
}

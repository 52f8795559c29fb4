/*
 * Implements ILevelData over two public fields that Unity serializes, so both values can be set in
 * the inspector.
 */
using UnityEngine;

public class LevelDataStub : MonoBehaviour, ILevelData
{
    public int _level;
    public int _exp;

    #region ILevelData implementation

    public int level
    {
        get { return _level; }
        set { _level = value; }
    }

    public int exp
    {
        get { return _exp; }
        set { _exp = value; }
    }

    #endregion
}

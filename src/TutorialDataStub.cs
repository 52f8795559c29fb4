/*
 * Implements ITutorialData over a public field that Unity serializes, so progress can be set in
 * the inspector.
 */
using UnityEngine;

public class TutorialDataStub : MonoBehaviour, ITutorialData
{
    public int _progress;

    #region ITutorialData

    public int progress
    {
        get { return _progress; }
        set { _progress = value; }
    }

    #endregion
}

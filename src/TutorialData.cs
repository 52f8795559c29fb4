/*
 * Stores the tutorial progress as an integer in the "tutorial" table of the saved game dictionary.
 */
using System;
using System.Collections;
using UnityEngine;

public class TutorialData : MonoBehaviour, ITutorialData
{
    private IDictionary game { get { return SaveManager.finder.cached.storage.game; } }
    private IDictionary tutorial
    {
        get { return (IDictionary)game.SetDefault("tutorial", () => new Hashtable()); }
    }

    #region ITutorialData implementation

    public int progress
    {
        // Progress reads as 0 until it is first written; Convert accepts any numeric type the
        // store holds.
        get { return Convert.ToInt32(tutorial.SetDefault("progress", () => 0)); }
        set { tutorial["progress"] = value; }
    }

    #endregion
}

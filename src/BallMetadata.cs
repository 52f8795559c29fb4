/*
 * Gives a ball's experience per wool as ten times its rate, rounded, e.g. 1.5 gives 15.
 */
using UnityEngine;

public class BallMetadata : CageItemMetadata
{
    public float expRate = 1f;

    public int expPerWool
    {
        get { return Mathf.RoundToInt(10 * this.expRate); }
    }
}

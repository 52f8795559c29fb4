/*
 * Per-product asset values for seeds, experience and money.
 */
using UnityEngine;

public class FieldProductMetadata : ScriptableObject
{
    public string id;
    public int seedValue;
    public int expValue;
    public int moneyValue;
}

/*
 * Implements ICountableItemsData so that every count reads 0 and every write is ignored.
 */
using UnityEngine;

public class CountableItemsDataStub : MonoBehaviour, ICountableItemsData
{
    public int GetItemCount(string type)
    {
        return 0;
    }

    public void SetItemCount(string type, int count) { }
}

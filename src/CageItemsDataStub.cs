/*
 * Implements ICageItemsData with no storage: there is no current item, setting one is ignored, and
 * every call returns a new empty owned list.
 */
using System.Collections;
using UnityEngine;

public class CageItemsDataStub : MonoBehaviour, ICageItemsData
{
    public string GetCurrentItem(string type) { return null; }
    public void SetCurrentItem(string type, string id) { }

    public IList GetOwnedItems(string type) { return new ArrayList(); }
}

/*
 * Tab data read on activation: item type and frame index.
 */
using UnityEngine;

public class CageItemsViewTabState : MonoBehaviour
{
    public string itemType;
    public int tabIndex;
}

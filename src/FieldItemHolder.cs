/*
 * A grid slot at x, y that can hold one field item; it is empty when item is null.
 */
using UnityEngine;

public class FieldItemHolder : MonoBehaviour
{
    public string id;
    public int relativeDepth;
    public FieldItem item;
    public int x;
    public int y;

    public bool isEmpty
    {
        get
        {
            return item == null;
        }
    }
}

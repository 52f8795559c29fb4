// Stand-in for NGUI's UIGrid with its default settings (the views set none): Reposition lines up the active
// children in child order in one horizontal line, a cell of 200 apart.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    const float CellWidth = 200f;

    void Start()
    {
        Reposition();
    }

    public void Reposition()
    {
        int x = 0;
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(CellWidth * x++, 0f, child.localPosition.z);
    }
}

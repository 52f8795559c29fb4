// Stand-in for nend's ad icon component (NendAdIcon): prints when it is shown or hidden.
using UnityEngine;

public class NendAdIcon : MonoBehaviour
{
    public void Show() { Debug.Log("NendAdIcon: shown."); }
    public void Hide() { Debug.Log("NendAdIcon: hidden."); }
}

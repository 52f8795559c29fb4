// Stand-in for NGUI's UIRoot and UICamera: the static lists of the enabled roots and UI cameras
// (the camera itself is the Camera on the UICamera's object).
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }
}

public class UICamera : MonoBehaviour
{
    public static List<UICamera> list = new List<UICamera>();

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }
}

/*
 * Relays click, double-click and press messages received by this object to another target object.
 * Receivers are optional there.
 */
using UnityEngine;

public class ClickDetector : MonoBehaviour
{
    public GameObject target;

    void OnClick() {
        // Sending to this same object would call this method again, recursing without end, so
        // self-targeting is skipped. The other two handlers do the same.
        if(target == gameObject) return;
        target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    void OnDoubleClick() {
        if(target == gameObject) return;
        target.SendMessage("OnDoubleClick", SendMessageOptions.DontRequireReceiver);
    }

    void OnPress(bool pressed) {
        if(target == gameObject) return;
        target.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
    }
}

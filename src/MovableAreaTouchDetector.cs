/*
 * Raises touched with the world point under the mouse when the area receives NGUI's OnClick
 * message.
 */
using System;
using UnityEngine;

public class MovableAreaTouchedEventArgs : EventArgs
{
    private Vector3 _targetPosition;
    public MovableAreaTouchedEventArgs(Vector3 targetPosition)
    {
        _targetPosition = targetPosition;
    }

    public Vector3 targetPosition
    {
        get
        {
            return _targetPosition;
        }
    }
}

public class MovableAreaTouchDetector : MonoBehaviour
{
    public event EventHandler<MovableAreaTouchedEventArgs> touched;

    protected virtual void OnTouched(MovableAreaTouchedEventArgs e)
    {
        if (touched != null)
        {
            touched(this, e);
        }
    }

    private void OnClick()
    {
        // The ray origin from the first UI camera is used as the click's world position, with z
        // zeroed to sit on the same plane as random move points.
        Vector3 p = UICamera.list[0].camera.ScreenPointToRay(Input.mousePosition).origin;
        p.z = 0;
        OnTouched(new MovableAreaTouchedEventArgs(p));
    }
}

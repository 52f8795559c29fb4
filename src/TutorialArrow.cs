/*
 * Tutorial pointer that follows a target transform, or the centre of its UIWidget when it has one,
 * while its sprite bobs above an offset. The first follow after a Hide jumps straight to the
 * target; later frames ease toward it.
 */
using UnityEngine;

public class TutorialArrow : MonoBehaviour
{
    public UISprite sprite;
    
    Transform _target;
    
    Vector3 _offset = Vector3.zero;
    
    public static readonly ComponentFinderWithTag<TutorialArrow> finder = new ComponentFinderWithTag<TutorialArrow>("TutorialArrow");
    
    Vector3 _velocity = Vector3.zero;
    
    /// <summary>
    /// Starts true, so the first frame with a target places the arrow directly instead of sliding
    /// from its old spot.
    /// </summary>
    bool _teleport = true;
    
    Vector3 targetPosition {
        get {
            UIWidget widget = _target.GetComponent<UIWidget>();
            if(widget) {
                return GetCenter(widget);
            }
            else {
                return _target.position;
            }
        }
    }
    
    public void Show(Vector3 offset) {
        sprite.enabled = true;
        _offset = offset;
    }
    
    public void Show() {
        Show(Vector3.zero);
    }
    
    public void ShowWithSnap(string tag, Vector3 offset) {
        GameObject go = GameObject.FindWithTag(tag);
        if(go) {
            ShowWithSnap(go.transform, offset);
        }
    }
    
    public void ShowWithSnap(string tag) {
        ShowWithSnap(tag, Vector3.zero);
    }
    
    /// <summary>
    /// The target is kept after Hide, so a later Show without a snap reuses the last target.
    /// </summary>
    public void ShowWithSnap(Transform t, Vector3 offset) {
        _target = t;
        Show(offset);
    }
    
    public void ShowWithSnap(Transform t) {
        ShowWithSnap(t, Vector3.zero);
    }
    
    public void Hide() {
        sprite.enabled = false;
        // Re-arms the jump, so the next reveal appears on the target rather than gliding across
        // the screen.
        _teleport = true;
    }
    
    void Update() {
        if(_target) {
            if(_teleport) {
                transform.position = targetPosition;
                _teleport = false;
            }
            else {
                // Follows with a 0.2 smoothing time, carrying the velocity between frames in
                // _velocity.
                transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref _velocity, 0.2f);
            }
        }
        // The absolute sine has a one-second period. Example: at 0.5 s, sin 90° is 1, so the
        // sprite sits 40 units above the offset; at 0 s and 1 s, it sits on the offset.
        sprite.transform.localPosition = Vector3.up
                                         * Mathf.Abs(Mathf.Sin(Time.time * 180 * Mathf.Deg2Rad))
                                         * 40
                                         + _offset;
    }

    Vector3 GetCenter(UIWidget widget) {
        Vector3 cornerSum = Vector3.zero;
        foreach(Vector3 corner in widget.worldCorners) {
            cornerSum += corner;
        }
        // Averages the corners. Example: with four corners, each one is weighted by a quarter.
        return Vector3.Scale(cornerSum, Vector3.one / widget.worldCorners.Length);
    }
}

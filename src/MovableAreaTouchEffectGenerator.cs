/*
 * Spawns a Touch Effect prefab under the first UI root at each touched point and destroys it after
 * its audio clip's length.
 */
using UnityEngine;

public class MovableAreaTouchEffectGenerator : MonoBehaviour
{
    private MovableAreaTouchDetector _touchDetector;

    private void Awake()
    {
        _touchDetector = GetComponent<MovableAreaTouchDetector>();
    }

    private void Start()
    {
        // Subscribed in Start, after every Awake has run, so the detector field is already set.
        _touchDetector.touched += OnTouched;
    }

    private void OnDestroy()
    {
        _touchDetector.touched -= OnTouched;
    }

    private void OnTouched(object sender, MovableAreaTouchedEventArgs e)
    {
        GameObject go = (GameObject)Instantiate(Resources.Load("Touch Effect"));
        go.transform.parent = UIRoot.list[0].transform;
        go.transform.position = e.targetPosition;
        Destroy(go, go.audio.clip.length);
    }
}

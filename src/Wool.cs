/*
 * Moves a wool object along a randomised parabolic path with a linear 0-to-1 tween over 2.4 and
 * destroys it when the tween completes. It also gives it a short squash, with an unsquash
 * scheduled 0.2 later.
 */
using UnityEngine;
using System.Collections;

public class Wool : MonoBehaviour
{
    #region Fields

    private Transform _cachedTransform;
    private EventScheduler _scheduler;
    private ParabolicCurve _curve;

    #endregion

    private void Awake()
    {
        _cachedTransform = this.transform;
        _scheduler = this.gameObject.AddComponent<EventScheduler>();
    }

    private void Start()
    {
        // The end point is 0.1 to 0.4 to the left of the start and 1.8 to 2.2 below it.
        _curve = new ParabolicCurve(
            _cachedTransform.position,
            _cachedTransform.position
                + Vector3.right * Random.Range(-0.4f, -0.1f)
                + Vector3.up * Random.Range(-2.2f, -1.8f),
            Random.Range(1f, 1.2f)
        );
        // iTween calls OnTweenUpdate and OnTweenComplete by name, so renaming those methods would
        // break the motion and the cleanup.
        iTween.ValueTo(
            this.gameObject,
            new Hashtable {
                {"from", 0f},
                {"to", 1f},
                {"time", 2.4f},
                {"onupdate", "OnTweenUpdate"},
                {"oncomplete", "OnTweenComplete"},
                {"easeType", iTween.EaseType.linear}
            }
        );

        var squasher = GetComponent<Squasher>();

        // アタフタする動きを作る。
        squasher.Squash(0.1f);
        _scheduler.ScheduleEvent(
            () => squasher.Unsquash(0.5f),
            0.2f
        );
    }

    private void OnTweenUpdate(float t)
    {
        _cachedTransform.position = _curve.Evaluate(t);
    }

    private void OnTweenComplete()
    {
        Object.Destroy(this.gameObject);
    }
}

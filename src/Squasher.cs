/*
 * Squashes a target to a chosen scale and springs it back to unit scale with iTween. Each tween is
 * queued on an EventScheduler whose clock is the frame count, and any running scale tween is
 * stopped first so squash and unsquash don't overlap.
 */
using UnityEngine;
using System.Collections;

public class Squasher : MonoBehaviour {
    [Header("Optional")]
    public GameObject target;
    public Vector3 squashedScale = Vector3.one;
    EventScheduler _scheduler;

    public void Squash(float time = 0.1f) {
        // Stops the tween already running so the new one starts from the current scale.
        iTween.Stop(target, "scale");
        _scheduler.ScheduleEvent(
            () => {
                iTween.ScaleTo(target, new Hashtable {
                                        {"scale", squashedScale},
                                        {"time", time},
                                        {"easetype", iTween.EaseType.easeInQuad}
                                     });
            },
            1
        );
    }

    public void Unsquash(float time = 0.5f) {
        iTween.Stop(target, "scale");
        _scheduler.ScheduleEvent(
            () => {
                iTween.ScaleTo(target, new Hashtable {
                                        {"scale", Vector3.one},
                                        {"time", time},
                                        {"easetype", iTween.EaseType.easeOutElastic}
                                     });
            },
            1
        );
    }

    public void Abort(bool resetScale = false) {
        // Cancels only tweens that are still queued. With resetScale, the target also snaps back
        // to unit scale.
        _scheduler.CancelAllEvents();
        if(resetScale) {
            target.transform.localScale = Vector3.one;
        }
    }

    void Awake() {
        // With no target assigned, the squasher acts on its own object.
        if(!target) {
            target = gameObject;
        }
        _scheduler = gameObject.AddComponent<EventScheduler>();
        // Times given to ScheduleEvent are measured in frames, not seconds.
        _scheduler.time = () => Time.frameCount;
    }
}

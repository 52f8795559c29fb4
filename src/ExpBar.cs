/*
 * Animates an experience bar to a new value with iTween, starting each tween through a scheduler
 * added in Awake. A rise within the same lap tweens straight to the target. A drop, or any call
 * with lap set, first fills the bar to 1, and NextLap then tweens from 0 up to the target.
 */
using System.Collections;
using UnityEngine;

public class ExpBar : MonoBehaviour
{
    public UIProgressBar progressBar;

    private EventScheduler _scheduler;

    public void ChangeProgress(float progress, bool withoutAnimation = false, bool lap = false)
    {
        if (withoutAnimation)
        {
            progressBar.value = progress;
        }
        else
        {
            // Stops any running tween so an earlier animation can't overwrite the bar after this
            // call.
            iTween.Stop(gameObject);
            // Example: 0.3 to 0.7 tweens directly; 0.7 to 0.2, or any call with lap set, goes to
            // 1.0, then NextLap tweens 0 to 0.2.
            if (!lap && progress >= progressBar.value)
            {
                _scheduler.ScheduleEvent(delegate
                {
                	iTween.ValueTo(gameObject, new Hashtable { {"from", progressBar.value}, {"to", progress},
                		{"time", 0.5f}, {"onupdate", "UpdateProgress"}});
                }, 1.0f);
            }
            else
            {
                _scheduler.ScheduleEvent(delegate
                {
                	iTween.ValueTo(gameObject, new Hashtable { {"from", progressBar.value}, {"to", 1.0f},
                		{"time", 0.5f}, {"onupdate", "UpdateProgress"}, {"oncompleteparams", progress}, {"oncomplete", "NextLap"}});
                }, 1.0f);
            }
        }
    }

    private void Awake()
    {
        _scheduler = gameObject.AddComponent<EventScheduler>();
        // Delays given to this scheduler are measured on the frame count.
        _scheduler.time = () => Time.frameCount;
    }

    private void UpdateProgress(float progress)
    {
        progressBar.value = progress;
    }

    private void NextLap(float progress)
    {
        iTween.Stop(gameObject);
        _scheduler.ScheduleEvent(delegate
        {
        	iTween.ValueTo(gameObject, new Hashtable { {"from", 0.0f}, {"to", progress},
        		{"time", 0.5f}, {"onupdate", "UpdateProgress"}});
        }, 1.0f);
    }
}

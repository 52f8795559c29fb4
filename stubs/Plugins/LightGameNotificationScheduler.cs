// Stand-in for the local notification plugin (LightGameNotificationScheduler, Notification): when the app is
// paused the subclass's notifications are scheduled (printed and kept in `scheduled`); on resume all are cancelled.
using System.Collections.Generic;
using UnityEngine;

public class Notification
{
    public readonly int delaySeconds;
    public readonly string message;

    public Notification(int delaySeconds, string message, bool vibrate, bool playSound)
    {
        this.delaySeconds = delaySeconds;
        this.message = message;
    }
}

public abstract class LightGameNotificationScheduler : MonoBehaviour
{
    public static readonly List<Notification> scheduled = new List<Notification>();

    static LightGameNotificationScheduler()
    {
        EngineLoop.resetting += scheduled.Clear;
    }

    protected abstract void ScheduleCustomNotifications();

    protected void ScheduleNotification(Notification notification)
    {
        scheduled.Add(notification);
        Debug.Log(string.Format("Notification scheduled in {0} s: {1}", notification.delaySeconds, notification.message));
    }

    protected void OnApplicationPause(bool paused)
    {
        CancelAll();
        if (paused) ScheduleCustomNotifications();
    }

    static void CancelAll()
    {
        if (scheduled.Count > 0) Debug.Log(string.Format("Notifications cancelled: {0}", scheduled.Count));
        scheduled.Clear();
    }
}

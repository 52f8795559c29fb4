/*
 * Schedules six localized notifications at 20 minutes, 6 hours, 18 hours and 7, 14 and 30 days.
 * Each delay is converted to whole seconds before it is passed on.
 */
using System;
using UnityEngine;

public class NotificationScheduler : LightGameNotificationScheduler
{
  protected override void ScheduleCustomNotifications()
  {
    Schedule("NOTIFICATION_20_MINUTES", TimeSpan.FromMinutes(20), true);
    Schedule("NOTIFICATION_6_HOURS", TimeSpan.FromHours(6), true);
    Schedule("NOTIFICATION_18_HOURS", TimeSpan.FromHours(18), true);
    Schedule("NOTIFICATION_7_DAYS", TimeSpan.FromDays(7), true);
    Schedule("NOTIFICATION_14_DAYS", TimeSpan.FromDays(14), true);
    Schedule("NOTIFICATION_30_DAYS", TimeSpan.FromDays(30), true);
  }

  void Schedule(string key, TimeSpan delay, bool playSound = true)
  {
    // The delay is rounded to whole seconds, so 6 hours gives 21600, and the key is localized when
    // the notification is built.
    var notification = new Notification(
      (int)Math.Round(delay.TotalSeconds),
      Localization.Get(key),
      true,
      playSound
    );
    ScheduleNotification(notification);
  }
}

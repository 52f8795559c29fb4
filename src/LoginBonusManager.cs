/*
 * CheckLoginBonus compares the calendar day of now with the stored last check, both taken in UTC
 * plus 5 hours. It grants absence, consecutive and cumulative bonuses from the settings by adding
 * item counts, and queues one LoginBonusDialog for each bonus given. It then moves the timestamp
 * and saves only when a bonus was given, returning whether one was.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoginBonusManager : MonoBehaviour
{
  public static readonly ComponentFinderWithTag<LoginBonusManager> finder = new ComponentFinderWithTag<LoginBonusManager>("LoginBonusManager");

  LoginBonusDialog _loginBonusDialog;

  public bool isDialogShowing
  {
    // Uses the Unity object bool conversion, which is false for a null or destroyed dialog.
    get { return _loginBonusDialog; }
  }

  static LoginBonusSettings loginBonusSettings
  {
    get { return AppSettingsManager.cachedSettings.loginBonusSettings; }
  }

  static DialogManager dialogManager
  {
    get { return DialogManager.finder.cached; }
  }

  static ICountableItemsData countableItemsData
  {
    get { return DataFinder.Cached<ICountableItemsData>(); }
  }

  ILoginBonusData loginBonusData
  {
    get { return DataFinder.Cached<ILoginBonusData>(); }
  }

  public bool CheckLoginBonus()
  {
    var now = DateTime.UtcNow;

    int daysElapsed;
    if (loginBonusData.lastUpdatedAt.HasValue)
    {
      // Shifting by 5 hours moves the day boundary to 19:00 UTC: 18:30 UTC Jan 1 counts as Jan 1
      // and 19:30 UTC Jan 1 counts as Jan 2, giving 1 day.
      var offset = TimeSpan.FromHours(5);
      var today = ToYearMonthDay(now + offset);
      var lastUpdatedAt = loginBonusData.lastUpdatedAt.Value;
      var lastLoginDate = ToYearMonthDay(lastUpdatedAt + offset);
      var diff = today - lastLoginDate;
      // Both dates are truncated to midnight, so the difference is a whole number of days; a clock
      // set back can make it negative.
      daysElapsed = Mathf.FloorToInt((float)diff.TotalDays);
      Debug.Log(string.Format(
        "{0} days elapsed since last login (actually {1} hours).",
        daysElapsed,
        (now - loginBonusData.lastUpdatedAt.Value).TotalHours.ToString("F2")
      ), this);
    }
    else
    {
      // A first login counts as 0 days elapsed, and the absence bonus is looked up with that value
      // too.
      daysElapsed = 0;
      Debug.Log("This is first login!", this);
    }

    bool shouldUpdate = false;

    var absenceBonus = loginBonusSettings.GetAbsenceBonus(daysElapsed);
    if (absenceBonus.Count > 0)
    {
      ReceiveBonus(absenceBonus);
      shouldUpdate = true;
      var msg = loginBonusSettings.FormatAbsenceBonus(daysElapsed);
      dialogManager.QueueDialog<LoginBonusDialog>(null, dialog => dialog.message.text = msg);
    }

    // A first login or a login exactly one day later extends the streak, e.g. 3 becomes 4, and the
    // bonus for day 4 is looked up.
    if (!loginBonusData.lastUpdatedAt.HasValue || daysElapsed == 1)
    {
      loginBonusData.continuousLoginDays++;
      var consecutiveBonus = loginBonusSettings.GetConsecutiveBonus(loginBonusData.continuousLoginDays);

      if (consecutiveBonus.Count > 0)
      {
        ReceiveBonus(consecutiveBonus);
        shouldUpdate = true;
        var msg = loginBonusSettings.FormatConsecutiveBonus(loginBonusData.continuousLoginDays);
        dialogManager.QueueDialog<LoginBonusDialog>(null, dialog => dialog.message.text = msg);
      }
    }
    else if (daysElapsed >= 2)
    {
      // A gap of two or more days resets the streak to 0 with no bonus, so the next daily login
      // counts as day 1; a login on the same day changes nothing.
      loginBonusData.continuousLoginDays = 0;
    }

    // The total rises once for each new day, however long the gap.
    if (!loginBonusData.lastUpdatedAt.HasValue || daysElapsed >= 1)
    {
      loginBonusData.totalLoginDays++;
      var cumulativeBonus = loginBonusSettings.GetCumulativeBonus(loginBonusData.totalLoginDays);

      if (cumulativeBonus.Count > 0)
      {
        ReceiveBonus(cumulativeBonus);
        shouldUpdate = true;
        var msg = loginBonusSettings.FormatCumulativeBonus(loginBonusData.totalLoginDays);
        dialogManager.QueueDialog<LoginBonusDialog>(null, dialog => dialog.message.text = msg);
      }
    }

    // The timestamp moves on every check, so a day is counted once even when it gives no bonus.
    loginBonusData.lastUpdatedAt = now;
    // When no bonus is given, the counter and timestamp changes are not saved here.
    if (shouldUpdate)
    {
      SaveManager.finder.cached.Save();
      return true; // ボーナスが発生した
    }
    else
    {
      return false; // ボーナスが発生しなかった
    }
  }

  static DateTime ToYearMonthDay(DateTime date)
  {
    return new DateTime(date.Year, date.Month, date.Day);
  }

  void ReceiveBonus(Dictionary<string, int> bonus)
  {
    foreach (var pair in bonus)
    {
      var item = countableItemsData.GetItem(pair.Key);
      // Each key names a countable item, and its value is the amount added to that item.
      item.Acquire(pair.Value);
    }
  }
}

/*
 * Formats a TimeSpan as hours, minutes and seconds with Japanese units, each part preceded by a
 * space.
 */
using System;
using System.Text;

/// <summary>
/// ハムスター用の DebugGUIUtils。
/// </summary>
/// <remarks>
/// 時間の文字列化時に、ハムスター用に「XX 時間 XX 分 XX 秒」って形式にするメソッドを追加してます。
/// </remarks>
public static class HamsterDebugGUIUtils
{
  public static string TimeToString(TimeSpan time)
  {
    var sb = new StringBuilder();

    // Hours are shown from TotalHours, so days are folded in: 26 h gives " 26 時間".
    if (time.TotalHours >= 1.0)
    {
      sb.Append(" ");
      sb.Append((int)time.TotalHours);
      sb.Append(" 時間");
    }

    // Minutes appear whenever hours do, even as 0: 3605 s gives " 1 時間 0 分 5 秒", while 65 s gives
    // " 1 分 5 秒" and 5 s gives " 5 秒".
    if (time.TotalHours >= 1.0 || time.Minutes >= 1)
    {
      sb.Append(" ");
      sb.Append(time.Minutes);
      sb.Append(" 分");
    }

    sb.Append(" ");
    sb.Append(time.Seconds);
    sb.Append(" 秒");

    return sb.ToString();
  }
}

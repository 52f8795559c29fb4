using UnityEngine;

/// <summary>
/// Google Analytics 用の簡易ラッパー。
/// </summary>
public static class GA
{
  /// <summary>
  /// イベントを計測します。
  /// </summary>
  /// <param name="category">カテゴリ名。</param>
  /// <param name="action">アクション名。</param>
  /// <param name="label">ラベル名。省略可。</param>
  /// <param name="value">値。省略可。</param>
  public static void TrackEvent(string category, string action, string label = "", int value = 0)
  {
    Debug.Log(string.Format("GA.TrackEvent: {0}, {1}, {2}, {3}", category, action, label, value));
    // Sets the app version before every send so each hit carries the bundle version.
    GoogleAnalytics.SharedInstance.appversion = BundleVersion.bundleVersion;
    GoogleAnalytics.SharedInstance.Analytics.TrackEvent(category, action, label, value);
  }

  /// <summary>
  /// ビューを計測します。
  /// </summary>
  /// <param name="contentDescription">ビュー名。</param>
  public static void TrackAppview(string contentDescription)
  {
    Debug.Log(string.Format("GA.TrackAppview: {0}", contentDescription));
    GoogleAnalytics.SharedInstance.appversion = BundleVersion.bundleVersion;
    GoogleAnalytics.SharedInstance.Analytics.TrackAppview(contentDescription);
  }
}

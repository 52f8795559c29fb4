using UnityEngine;

/// <summary>
/// ボタンが押されたことを GA イベントとして記録します。
/// </summary>
public class GAClickTracker : MonoBehaviour
{
  /// <summary>
  /// カテゴリ。
  /// </summary>
  public string category;

  /// <summary>
  /// アクション。
  /// </summary>
  public string action;

  void OnClick()
  {
    // Sends with an empty label and a value of zero.
    GA.TrackEvent(category, action);
  }
}

using UnityEngine;

/// <summary>
/// チュートリアルメッセージを表示します。
/// </summary>
public class TutorialDialog : MonoBehaviour
{
  /// <summary>
  /// モーダル。
  /// </summary>
  public Dialog dialog;

  /// <summary>
  /// メッセージテキスト。
  /// </summary>
  public UILocalize message;
}

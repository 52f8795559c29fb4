using UnityEngine;

/// <summary>
/// メッセージ表示ダイアログの基本的実装。
/// </summary>
/// <remarks>
/// クリックで閉じます。
/// </remarks>
public class MessageDialog : MonoBehaviour
{
  /// <summary>
  /// メッセージテキスト。
  /// </summary>
  public UILabel label;

  Dialog _dialog;

  /// <summary>
  /// ダイアログ情報。
  /// </summary>
  public Dialog dialog
  {
    get { return _dialog; }
  }

  /// <summary>
  /// 表示テキスト。
  /// </summary>
  public string text
  {
    get { return label.text; }
    set { label.text = value; }
  }

  void Awake()
  {
    _dialog = GetComponent<Dialog>();
  }

  /// <summary>
  /// Any click on this object closes the dialog.
  /// </summary>
  void OnClick()
  {
    _dialog.Close();
  }
}

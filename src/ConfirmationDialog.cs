using UnityEngine;

/// <summary>
/// OK/キャンセルの確認ダイアログの基本実装。
/// </summary>
public class ConfirmationDialog : MonoBehaviour
{
  /// <summary>
  /// OKボタンのラベル。
  /// </summary>
  public UILabel okLabel;

  /// <summary>
  /// キャンセルボタンのラベル。
  /// </summary>
  public UILabel cancelLabel;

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

  /// <summary>
  /// Stays null until a button is pressed, so both isOK and isCancel are false for a dialog closed
  /// by other means.
  /// </summary>
  ConfirmationDialogResult? _result;

  /// <summary>
  /// 結果。
  /// </summary>
  public ConfirmationDialogResult? result
  {
    get { return _result; }
    set { _result = value; }
  }

  /// <summary>
  /// OK が押されたかどうか。
  /// </summary>
  public bool isOK
  {
    get { return _result == ConfirmationDialogResult.OK; }
  }

  /// <summary>
  /// キャンセルが押されたかどうか。
  /// </summary>
  public bool isCancel
  {
    get { return _result == ConfirmationDialogResult.Cancel; }
  }

  /// <summary>
  /// OK が押された時に呼ばれるコールバック。
  /// </summary>
  public void OnOK()
  {
    // The result must be set before Close so closing and closed handlers can read isOK or
    // isCancel.
    _result = ConfirmationDialogResult.OK;
    GetComponent<Dialog>().Close();
  }

  /// <summary>
  /// キャンセルが押された時に呼ばれるコールバック。
  /// </summary>
  public void OnCancel()
  {
    _result = ConfirmationDialogResult.Cancel;
    GetComponent<Dialog>().Close();
  }

  void Awake()
  {
    // Cached in Awake so the dialog property is available to callers right after instantiation.
    _dialog = GetComponent<Dialog>();
  }
}

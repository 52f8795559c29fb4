using UnityEngine;

/// <summary>
/// あそびかたダイアログ。
/// </summary>
public class HowToPlayDialog : MonoBehaviour
{
  /// <summary>
  /// モーダル。
  /// </summary>
  public Dialog modal;

  /// <summary>
  /// ページ管理。
  /// </summary>
  public StateManager pages;

  /// <summary>
  /// Pages are named "Page1", "Page2" and so on; the first is assumed shown at start.
  /// </summary>
  int _currentPage = 1;

  /// <summary>
  /// 次のページへ移動します。最後のページの後はダイアログを閉じます。
  /// </summary>
  public void GoToNextPage()
  {
    _currentPage++;
    var go = pages.ChangeState("Page" + _currentPage);
    // A null from ChangeState means no further page exists, which ends the dialog.
    if (go == null)
      modal.Close();
  }
}

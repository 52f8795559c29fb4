using UnityEngine;

/// <summary>
/// 寝室広告ダイアログ。
/// </summary>
public class AdDialog : MonoBehaviour
{
  /// <summary>
  /// 対象となるダイアログ。
  /// </summary>
  public Dialog dialog;

  /// <summary>
  /// Nend 広告アイコン。
  /// </summary>
  public GameObject nendIcons;

  void Awake()
  {
    dialog.closed += OnClosed;
  }

  /// <summary>
  /// Hides the ad icons once the dialog has finished closing.
  /// </summary>
  void OnClosed(object sender, System.EventArgs e)
  {
    nendIcons.SetActive(false);
  }
}

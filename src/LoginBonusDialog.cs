using UnityEngine;

/// <summary>
/// ログインボーナス受領ダイアログ。表示されたら入手済です。
/// </summary>
public class LoginBonusDialog : MonoBehaviour
{
  /// <summary>
  /// モーダル。
  /// </summary>
  public Dialog modal;

  /// <summary>
  /// メッセージテキスト。
  /// </summary>
  public UILabel message;
}

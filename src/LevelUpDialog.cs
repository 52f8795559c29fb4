/*
 * Works with the Dialog on the same object. When the dialog is shown, it plays the sound and after
 * one second swaps the touch blocker for the close collider. When the dialog starts closing, it
 * cancels that swap and blocks touches again. Setting messageType switches the message
 * StateManager to the state named after the enum value.
 */
using UnityEngine;

/// <summary>
/// レベルアップイベントのダイアログ。
/// </summary>
public class LevelUpDialog : MonoBehaviour
{
  /// <summary>
  /// ハムスター。トントン！
  /// </summary>
  public CharacterAnimator hamster;

  /// <summary>
  /// このコライダーに触れると閉じます。
  /// </summary>
  public Collider closeCollider;

  /// <summary>
  /// ダイアログ表示中のタッチ防止用コライダー。
  /// </summary>
  public Collider touchBlocker;

  /// <summary>
  /// SE。
  /// </summary>
  public AudioSource sound;

  /// <summary>
  /// メッセージタイプごとのメッセージ。
  /// </summary>
  public StateManager message;

  LevelUpMessageType _messageType;

  /// <summary>
  /// メッセージタイプ。
  /// </summary>
  public LevelUpMessageType messageType
  {
    get { return _messageType; }
    set
    {
      _messageType = value;
      // The state name is the enum member's name, so LevelUpMessageType.LevelUp selects the state
      // "LevelUp".
      message.ChangeState(_messageType.ToString());
    }
  }

  void Awake()
  {
    var dialog = GetComponent<Dialog>();
    dialog.shown += (sender, e) =>
      {
        sound.Play();
        // The one-second delay stops the tap that led to this dialog from closing it at once.
        Invoke("EnableCloseCollider", 1f);
      };
    dialog.closing += (sender, e) =>
      {
        // Cancels the pending enable, so a close within the first second cannot turn the close
        // collider back on during the close animation.
        CancelInvoke("EnableCloseCollider");
        closeCollider.enabled = false;
        touchBlocker.enabled = true;
      };
  }

  void EnableCloseCollider()
  {
    closeCollider.enabled = true;
    touchBlocker.enabled = false;
  }
}

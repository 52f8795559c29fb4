/*
 * Animates a popup panel. Start calls Show, which scales tweenTransform from zero to full size
 * over 0.2 s with iTween and raises shown when the scaling ends. Close raises closing, scales the
 * panel back to zero, then raises closed and destroys the whole GameObject. The touch blocker is
 * on during both animations and is turned off only once the show animation ends.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// ダイアログの汎用実装。
/// </summary>
/// <remarks>
/// ポップアップなどのアニメーションを行います。
/// </remarks>
public class Dialog : MonoBehaviour
{
  /// <summary>
  /// ポップアップなどのアニメーションを行う対象の Transform。
  /// </summary>
  public Transform tweenTransform;

  /// <summary>
  /// 出現中にタッチを無効化するコライダー。
  /// </summary>
  public Collider touchBlocker;

  /// <summary>
  /// 表示完了時のイベント。他のオブジェクトから監視できます。
  /// </summary>
  public event EventHandler shown;

  /// <summary>
  /// 閉じる前のイベント。他のオブジェクトから監視できます。
  /// </summary>
  public event EventHandler closing;

  /// <summary>
  /// 閉じた後のイベント。他のオブジェクトから監視できます。
  /// </summary>
  public event EventHandler closed;

  /// <summary>
  /// ダイアログを表示します。
  /// </summary>
  public void Show()
  {
    tweenTransform.localScale = Vector3.zero;
    touchBlocker.enabled = true;
    // Stops any tween still running on the panel, so an earlier scale animation cannot compete
    // with this one.
    iTween.Stop(tweenTransform.gameObject);
    // iTween calls the oncomplete method by name on the oncompletetarget object, so renaming
    // OnShowComplete or OnCloseComplete breaks the callback.
    iTween.ScaleTo(tweenTransform.gameObject, new Hashtable
      {
        { "scale", Vector3.one },
        { "time", 0.2f },
        { "oncompletetarget", gameObject },
        { "oncomplete", "OnShowComplete" }
      });
  }

  /// <summary>
  /// ダイアログを閉じます。
  /// </summary>
  public void Close()
  {
    OnClosing(EventArgs.Empty);
    // Blocks touches while the panel shrinks; it stays on because the object is destroyed
    // afterwards.
    touchBlocker.enabled = true;
    iTween.ScaleTo(tweenTransform.gameObject, new Hashtable
      {
        { "scale", Vector3.zero },
        { "time", 0.2f },
        { "oncompletetarget", gameObject },
        { "oncomplete", "OnCloseComplete" }
      });
  }

  /// <summary>
  /// Shown イベントを発行します。
  /// </summary>
  protected virtual void OnShown(EventArgs e)
  {
    if (shown != null)
      shown(this, e);
  }

  /// <summary>
  /// Closing イベントを発行します。
  /// </summary>
  protected virtual void OnClosing(EventArgs e)
  {
    if (closing != null)
      closing(this, e);
  }

  /// <summary>
  /// Closed イベントを発行します。
  /// </summary>
  protected virtual void OnClosed(EventArgs e)
  {
    if (closed != null)
      closed(this, e);
  }

  void Start()
  {
    Show();
  }

  void OnShowComplete()
  {
    touchBlocker.enabled = false;
    OnShown(EventArgs.Empty);
  }

  void OnCloseComplete()
  {
    // Closed is raised before Destroy, so handlers still see the dialog in place.
    OnClosed(EventArgs.Empty);
    Destroy(gameObject);
  }
}

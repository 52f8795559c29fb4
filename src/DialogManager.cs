/*
 * Keeps at most one current dialog. ShowDialog instantiates a prefab loaded from Resources,
 * parents it under the first UIRoot and closes any dialog already showing. QueueDialog holds show
 * requests while a dialog is open or earlier requests are waiting. When the current dialog's
 * closed event fires, OnDialogClosed clears it and runs the next queued request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// ダイアログ全般の管理を行います。
/// </summary>
public class DialogManager : MonoBehaviour
{
  /// <summary>
  /// このマネージャ情報を探すためのファインダー。
  /// </summary>
  public static readonly ComponentFinderWithTag<DialogManager> finder = new ComponentFinderWithTag<DialogManager>("DialogManager");

  Dialog _current;

  /// <summary>
  /// 現在のダイアログ。
  /// </summary>
  public Dialog current
  {
    get { return _current; }
  }

  /// <summary>
  /// 指定のダイアログを表示します。
  /// </summary>
  /// <typeparam name="T">ダイアログ情報。</typeparam>
  /// <param name="dialogName">ダイアログの名前。既定では型の名前。</param>
  /// <returns>表示したダイアログ情報。</returns>
  public T ShowDialog<T>(string dialogName = null) where T : UnityEngine.MonoBehaviour
  {
    // With no name given, the type name is used, so T = ConfirmationDialog loads
    // "Dialogs/ConfirmationDialog".
    var path = string.Format("Dialogs/{0}", dialogName ?? typeof(T).ToString());
    var dialogContainer = Instantiate(Resources.Load(path, typeof(T))) as T;

    var dialog = dialogContainer.GetComponent<Dialog>();
    if (dialog == null)
    {
      Debug.LogError(string.Format("Asset `{0}' do not contain Dialog component.", path), this);
      Destroy(dialogContainer.gameObject);
      return null;
    }

    // Resets local position and scale after reparenting, so the dialog sits centred at unit scale
    // in the UI root.
    dialogContainer.transform.parent = UIRoot.list[0].transform;
    dialogContainer.transform.localPosition = Vector3.zero;
    dialogContainer.transform.localScale = Vector3.one;
    // Unsubscribes before closing the replaced dialog, so its closed event cannot clear _current
    // or start a queued dialog once the new one is current.
    if (_current != null)
    {
      _current.closed -= OnDialogClosed;
      _current.Close();
    }
    _current = dialog;
    _current.closed += OnDialogClosed;

    return dialogContainer;
  }

  Queue<Action> _queue = new Queue<Action>();

  /// <summary>
  /// 閉じたダイアログの後で指定のダイアログを表示するようにキューイングします。
  /// </summary>
  /// <typeparam name="T">ダイアログ情報。</typeparam>
  /// <param name="dialogName">ダイアログの名前。既定では型の名前。</param>
  /// <param name="callback">表示後のコールバック。省略可能。</param>
  /// <remarks>
  /// 現在ダイアログが表示されていない時は直ちに表示されます。
  /// </remarks>
  public void QueueDialog<T>(string dialogName = null, Action<T> callback = null) where T : MonoBehaviour
  {
    var action = new Action(() =>
      {
        var dialogController = ShowDialog<T>(dialogName);
        if (callback != null)
          callback(dialogController);
      });
    // Also queues when the queue is not empty, so requests keep their first-in, first-out order.
    if (_current != null || _queue.Any())
      _queue.Enqueue(action);
    else
      action();
  }

  void OnDialogClosed(object sender, EventArgs e)
  {
    if (_queue.Any())
    {
      // Cleared before running the next request, so ShowDialog does not try to close the dialog
      // that has just closed.
      _current = null;
      var action = _queue.Dequeue();
      action();
    }
    else
    {
      _current = null;
    }
  }
}

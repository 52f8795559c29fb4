/*
 * Sends a GA app view named after the target state whenever this object's ScreenManager changes
 * state.
 */
using UnityEngine;

/// <summary>
/// 画面切替イベントを GA イベントとして記録します。
/// </summary>
public class GAViewChangeTracker : MonoBehaviour
{
  ScreenManager _screenManager;

  void Awake()
  {
    _screenManager = GetComponent<ScreenManager>();
    _screenManager.stateManager.stateChanged += delegate(object sender, StateChangedEventArgs e)
      {
        GA.TrackAppview(e.to);
      };
  }
}

/*
 * On a click message, moves the cached ScreenManager to the inspector-set view.
 */
using UnityEngine;

/// <summary>
/// ボタン押下時に、指定のビューに移動します。
/// </summary>
public class GoToViewButton : MonoBehaviour
{
  public string view;

  void OnClick()
  {
    ScreenManager.finder.cached.GoTo(view);
  }
}

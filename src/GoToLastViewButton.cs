/*
 * On a click message, sends the cached ScreenManager back to its last view.
 */
using UnityEngine;

/// <summary>
/// ボタン押下時に、直前のビューへ移動します。
/// </summary>
public class GoToLastViewButton : MonoBehaviour
{
  void OnClick()
  {
    ScreenManager.finder.cached.GoToLastView();
  }
}

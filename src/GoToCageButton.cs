/*
 * On a click message, moves the cached ScreenManager to the cage.
 */
using UnityEngine;

/// <summary>
/// ボタン押下時に、ケージトップビューに移動します。
/// </summary>
public class GoToCageButton : MonoBehaviour
{
  void OnClick()
  {
    ScreenManager.finder.cached.GoToCage();
  }
}

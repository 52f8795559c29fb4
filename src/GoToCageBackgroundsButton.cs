/*
 * On a click message, moves the cached ScreenManager to "CageBackgrounds".
 */
using UnityEngine;

/// <summary>
/// ケージ背景リストボタン押下時に、ケージ背景リストビューに移動します。
/// </summary>
public class GoToCageBackgroundsButton : MonoBehaviour
{
  void OnClick()
  {
    ScreenManager.finder.cached.GoTo("CageBackgrounds");
  }
}

/*
 * On a click message, moves the cached ScreenManager to "CageItems".
 */
using UnityEngine;

/// <summary>
/// ケージアイテムリストボタン押下時に、ケージアイテムリストビューに移動します。
/// </summary>
public class GoToCageItemsButton : MonoBehaviour
{
  void OnClick()
  {
    ScreenManager.finder.cached.GoTo("CageItems");
  }
}

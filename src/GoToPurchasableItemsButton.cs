/*
 * On a click message, moves the cached ScreenManager to "PurchasableItems".
 */
using UnityEngine;

/// <summary>
/// 購入可能アイテムリストボタン押下時に、購入可能アイテムリストビューに移動します。
/// </summary>
public class GoToPurchasableItemsButton : MonoBehaviour
{
  void OnClick()
  {
    ScreenManager.finder.cached.GoTo("PurchasableItems");
  }
}

/*
 * On click, opens the store URL from app settings and logs a GA event; an empty URL skips both.
 */
using UnityEngine;

public class GoToLineStoreButton : MonoBehaviour
{
  void OnClick()
  {
    var url = AppSettingsManager.cachedSettings.lineStoreURL;
    if (string.IsNullOrEmpty(url))
      return;

    Application.OpenURL(url);
    GA.TrackEvent("ShopView", "LineStore");
  }
}

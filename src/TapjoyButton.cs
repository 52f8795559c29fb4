/*
 * Opens the TapjoyPlugin offers view when this object receives an OnClick message.
 */
using UnityEngine;

public class TapjoyButton : MonoBehaviour
{
    void OnClick()
    {
        TapjoyPlugin.ShowOffers();
    }
}

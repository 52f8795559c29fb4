/*
 * Initializes the promotion SDK through APUnityPluginUtility when the component starts.
 */
using UnityEngine;

public class AppliPromotionManager : MonoBehaviour
{
    void Start()
    {
        APUnityPluginUtility.AMoAdSDKInit();
    }
}

// Stand-in for the AMoAd plugin utility (APUnityPluginUtility): prints the SDK initialisation.
using UnityEngine;

public static class APUnityPluginUtility
{
    public static void AMoAdSDKInit()
    {
        Debug.Log("AMoAd: SDK initialised.");
    }
}

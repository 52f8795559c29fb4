/*
 * Starts an ad controller request with the app name from the settings and the build's bundle
 * version. When the settings supply no parameters, or the bundle version is null, no request is
 * made and onFinished is never called.
 */
using UnityEngine;
using System;

public class AppAdControllerRequest
{
    public static void Create(string type, Action<AdControllerRequest.Result> onFinished)
    {
        string appName;
        string version;
        var appSettings = AppSettingsManager.cachedSettings;
        if (appSettings.GetAdControllerParameters(out appName, out version))
        {
            // The version returned by the settings is replaced here by the bundle version.
            version = BundleVersion.bundleVersion;
            if (version == null)
            {
                Debug.LogError("Failed to get bundle version!");
                return;
            }
            AdControllerRequest.Create(appName, type, version, onFinished);
        }
    }
}

/*
 * Owns the single AppSettings instance, created as NyankoAppSettings in Awake. cachedSettings
 * reaches it through the tagged finder, and reads made before that Awake get null.
 */
using UnityEngine;

public class AppSettingsManager : MonoBehaviour
{
    AppSettings _settings;

    public static readonly ComponentFinderWithTag<AppSettingsManager> finder = new ComponentFinderWithTag<AppSettingsManager>("AppSettingsManager");
    
    public static AppSettings cachedSettings
    {
        get { return finder.cached.settings; }
    }

    public AppSettings settings
    {
        get { return _settings; }
    }

    void Awake()
    {
        _settings = new NyankoAppSettings();
    }
}

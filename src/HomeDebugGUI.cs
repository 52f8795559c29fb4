using UnityEngine;

/// <summary>
/// Puts the settings' "Home" debug control into the DebugGUI.Window on the same object.
/// </summary>
public class HomeDebugGUI : MonoBehaviour
{
    void Start()
    {
        GetComponent<DebugGUI.Window>().controls.Add(AppSettingsManager.cachedSettings.GetDebugGUIControl("Home"));
    }
}

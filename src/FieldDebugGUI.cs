using UnityEngine;

/// <summary>
/// Puts the settings' "Field" debug control into the DebugGUI.Window on the same object.
/// </summary>
public class FieldDebugGUI : MonoBehaviour
{
    void Start()
    {
        GetComponent<DebugGUI.Window>().controls.Add(AppSettingsManager.cachedSettings.GetDebugGUIControl("Field"));
    }
}

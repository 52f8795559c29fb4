/*
 * Reads the assigned debug window's visibility on each OnGUI call.
 */
using UnityEngine;

public class DebugGUIToggle : MonoBehaviour
{
  public DebugGUI.Window window;

  private void OnGUI()
  {
    if (!window.visible)
      return;
  }
}

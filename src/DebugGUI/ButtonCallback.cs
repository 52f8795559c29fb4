namespace DebugGUI {
    /// <summary>
    /// Called when a debug button is pressed.
    /// </summary>
    public delegate void ButtonCallback();
}

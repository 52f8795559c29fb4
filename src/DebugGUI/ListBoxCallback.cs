namespace DebugGUI {
    /// <summary>
    /// Called with the option pressed in a debug list box.
    /// </summary>
    public delegate void ListBoxCallback(ListBoxOption option);
}

using System;

/// <summary>
/// Names of the state left and the state entered; from is null on the first entry.
/// </summary>
public class StateChangedEventArgs : EventArgs
{
    string _from;
    string _to;

    public StateChangedEventArgs(string from, string to)
    {
        _from = from;
        _to = to;
    }

    public string from { get { return _from; } }
    public string to { get { return _to; } }
}

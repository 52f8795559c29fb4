using System.Collections;

/// <summary>
/// A component of a state object that StateManager tells when its state is entered and left.
/// </summary>
public interface IState
{
    void OnEnter(Hashtable parameters);
    void OnExit();
}

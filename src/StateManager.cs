using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Switches between state objects by name. Only the current state's object is active; its IState
/// components are told on entry and exit.
/// </summary>
public class StateManager : MonoBehaviour
{
    #region Public variables

    public GameObject[] states;
    /// <summary>
    /// Entered in Start when no state has been entered yet; empty enters nothing.
    /// </summary>
    public string initialState;

    #endregion

    GameObject _current;
    string _lastStateName;

    public event EventHandler<StateChangedEventArgs> stateChanged;

    #region Accessors

    public GameObject current
    {
        get { return _current; }
    }

    public string currentStateName
    {
        get { return _current ? _current.name : null; }
    }

    public string lastStateName
    {
        get { return _lastStateName; }
    }

    #endregion

    #region Methods

    public GameObject GetState(string stateName)
    {
        if (states == null) return null;
        return states.FirstOrDefault(s => s && s.name == stateName);
    }

    public GameObject ChangeState(string stateName)
    {
        return ChangeState(stateName, null);
    }

    /// <summary>
    /// Returns the entered state's object, or null when no state has the name or it is already
    /// current.
    /// </summary>
    public GameObject ChangeState(string stateName, Hashtable parameters)
    {
        var next = GetState(stateName);
        if (!next || next == _current) return null;

        var last = _current;
        if (last)
        {
            foreach (var state in GetStates(last)) state.OnExit();
            last.SetActive(false);
            _lastStateName = last.name;
        }
        _current = next;
        // States set after Awake (ScreenManager creates them active) are hidden on the first change.
        DeactivateOthers();

        next.SetActive(true);
        foreach (var state in GetStates(next)) state.OnEnter(parameters);

        OnStateChanged(new StateChangedEventArgs(last ? last.name : null, next.name));
        return next;
    }

    protected virtual void OnStateChanged(StateChangedEventArgs e)
    {
        if (stateChanged != null) stateChanged(this, e);
    }

    static IState[] GetStates(GameObject stateObject)
    {
        return stateObject.GetComponents<MonoBehaviour>().OfType<IState>().ToArray();
    }

    void DeactivateOthers()
    {
        if (states == null) return;
        foreach (var s in states)
            if (s && s != _current) s.SetActive(false);
    }

    #endregion

    #region Unity interface

    void Awake()
    {
        DeactivateOthers();
    }

    void Start()
    {
        if (!_current && !string.IsNullOrEmpty(initialState)) ChangeState(initialState);
    }

    #endregion
}

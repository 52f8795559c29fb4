/*
 * On entering the state, creates the prefab at Screens/ plus this object's name as a child at unit
 * scale and raises screenCreated. On exit it raises beforeScreenDestroy before destroying the
 * screen, so handlers can still reach it.
 */
using System;
using UnityEngine;
using System.Collections;

public class ScreenState : MonoBehaviour, IState {
    public event EventHandler screenCreated;
    public event EventHandler beforeScreenDestroy;

    GameObject _screen;
    public GameObject screen { get { return _screen; } }

    public void OnEnter(Hashtable parameters) {
        _screen = (GameObject)Instantiate(Resources.Load("Screens/"+name, typeof(GameObject)));
        _screen.transform.parent = this.transform;
        _screen.transform.localScale = Vector3.one;
        OnScreenCreated(EventArgs.Empty);
    }

    public void OnExit() {
        OnBeforeScreenDestroy(EventArgs.Empty);
        Destroy(_screen);
    }

    protected virtual void OnScreenCreated(EventArgs e) {
        if (screenCreated != null) screenCreated(this, e);
    }

    protected virtual void OnBeforeScreenDestroy(EventArgs e) {
        if (beforeScreenDestroy != null) beforeScreenDestroy(this, e);
    }
}

/*
 * Finds a component of type T on the object that carries a given tag and keeps it. Each failed
 * lookup logs an error unless told not to.
 */
using System;
using UnityEngine;

public class ComponentFinderWithTag<T> where T : Component {
    String _tag;
    T _cached;

    public ComponentFinderWithTag (string tag) {
        _tag = tag;
    }

    public T cached { get {
        return Cached();
    }}

    public T Find(bool suppressError = false) {
        var gameObject = GameObject.FindWithTag(_tag);
        if (!gameObject) {
            if (!suppressError) Debug.LogError(String.Format(
                "Game object with tag `{0}' not found!", _tag
            ));
            return default(T);
        }

        var component = gameObject.GetComponent<T>();
        if (!component) {
            if (!suppressError) Debug.LogError(String.Format(
                "Game object with tag `{0}' found but no component of type `{1}' in the game object!", _tag, typeof(T)
            ));
            return default(T);
        }

        return component;
    }

    public T Cached(bool suppressError = false) {
        // Unity's null test also counts a destroyed component as missing, so a stale cache
        // triggers a new search; a failed result is never kept.
        if (!_cached) {
            _cached = Find(suppressError);
        }
        return _cached;
    }

    public void ClearCache() {
        _cached = default(T);
    }
}

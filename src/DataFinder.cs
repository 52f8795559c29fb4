/*
 * Finds scene components that implement a given interface and caches them by type. Find looks
 * through objects tagged "Data", and Cached reuses an earlier result for the same type.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public static class DataFinder
{
    private static Dictionary<Type, object> _cached = new Dictionary<Type, object>();

    public static T Find<T>() where T: class
    {
        // Uses the first tagged object that has a component of type T; the order follows
        // FindGameObjectsWithTag.
        var data = GameObject.FindGameObjectsWithTag("Data")
            .Select(go => new { go, data = go.GetComponent(typeof(T)) as T })
            .Where(a => a.data != null)
            .Select(a => a.data)
            .FirstOrDefault();
        // Logs an error and still returns null, so callers must handle a missing component.
        if (data == null)
        {
            Debug.LogError(string.Format("Data `{0}' not found!", typeof(T)));
        }

        return data;
    }

    public static T Cached<T>() where T : class
    {
        // The cache is keyed by the requested type, and the scene search runs only to supply an
        // entry that is missing.
        return (T)_cached.SetDefault(typeof(T), () => Find<T>());
    }
}

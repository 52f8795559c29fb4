/*
 * Extension methods that read a key without adding it. They return the stored value or, on a miss,
 * the fallback function's result or the type's default. The fallback runs only on a miss, and the
 * generic overloads need one lookup through TryGetValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public static class DictionaryFetch {
    public static Object Fetch(this IDictionary dict, Object key, Func<Object> defaultValue) {
       return dict.Contains(key) ? dict[key] : defaultValue();
    }

    public static Object Fetch(this IDictionary dict, Object key) {
       return dict.Contains(key) ? dict[key] : null;
    }

    public static TValue Fetch<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, Func<TValue> defaultValue) {
        TValue value;
        return dict.TryGetValue(key, out value) ? value : defaultValue();
    }

    public static TValue Fetch<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key) {
        TValue value;
        return dict.TryGetValue(key, out value) ? value : default(TValue);
    }
}

/*
 * Extension methods that return the value stored under a key and insert a fallback first when the
 * key is missing. The fallback function runs only on a miss; the overloads without one store null
 * or default(TValue).
 */
using System;
using System.Collections;
using System.Collections.Generic;

public static class DictionarySetDefault {
    public static Object SetDefault(this IDictionary dict, Object key, Func<Object> defaultValue) {
        if (dict.Contains(key)) {
            return dict[key];
        } else {
            var value = defaultValue();
            dict.Add(key, value);
            return value;
        }
    }

    public static Object SetDefault(this IDictionary dict, Object key) {
        if (dict.Contains(key)) {
            return dict[key];
        } else {
            dict.Add(key, null);
            return null;
        }
    }

    public static TValue SetDefault<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, Func<TValue> defaultValue) {
        TValue value;
        if (!dict.TryGetValue(key, out value)) {
            value = defaultValue();
            dict.Add(key, value);
        }
        return value;
    }

    public static TValue SetDefault<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key) {
        TValue value;
        // On a miss, TryGetValue has already set value to default(TValue), so the value returned
        // equals the one inserted.
        if (!dict.TryGetValue(key, out value)) {
            dict.Add(key, default(TValue));
        }
        return value;
    }
}

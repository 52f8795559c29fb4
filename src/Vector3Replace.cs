using UnityEngine;

/// <summary>
/// Copies of a vector with one component replaced.
/// </summary>
public static class Vector3Replace
{
    public static Vector3 ReplaceX(this Vector3 v, float x)
    {
        v.x = x;
        return v;
    }
}

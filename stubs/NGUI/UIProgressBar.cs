// Stand-in for NGUI's UIProgressBar: keeps its value between 0 and 1.
using System;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float _value = 1f;

    public float value
    {
        get { return _value; }
        set { _value = Math.Max(0f, Math.Min(1f, value)); }
    }
}

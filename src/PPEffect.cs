/*
 * Animates a popup: it grows from zero to full size with an elastic ease over 1 second, rises
 * steadily, and is destroyed after 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class PPEffect : MonoBehaviour
{
    private Transform _cachedTransform;

    void Awake()
    {
        // Caches the transform once, because Update moves it every frame.
        _cachedTransform = transform;
    }

    void Start()
    {
        // X and Y start at zero while Z stays at 1, so the scale-up affects only the visible
        // plane.
        _cachedTransform.localScale = new Vector3(0, 0, 1);
        iTween.ScaleTo(gameObject, new Hashtable()
        {
            { "scale", Vector3.one },
            { "time", 1.0f },
            { "easetype", iTween.EaseType.easeOutElastic }
        });

        Destroy(gameObject, 1.5f);
    }

    void Update()
    {
        // Multiplying by deltaTime makes the rise 100 local units per second, whatever the frame
        // rate.
        _cachedTransform.localPosition += Vector3.up * 100 * Time.deltaTime;
    }
}

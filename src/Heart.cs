/*
 * Floats a heart upward at 1000 units per second while it sways sideways, then destroys its parent
 * half a second after Start.
 */
using UnityEngine;

public class Heart : MonoBehaviour
{
    private const float duration = 0.5f;

    private float _baseAngle;
    private CountUpTimer _timer = new CountUpTimer();

    private void Start()
    {
        _baseAngle = Random.Range(0.0f, 360.0f) * Mathf.Deg2Rad;
        _timer.Start();
        Destroy(transform.parent.gameObject, duration);
    }

    private void Update()
    {
        Vector3 p = transform.localPosition;
        // Sway amplitude starts at 50 and reaches its 200 cap at 0.375 seconds.
        p.x = Mathf.Sin(_baseAngle + Mathf.PI * 2.0f * _timer.elapsed) * 200.0f * Mathf.Clamp01(0.25f + _timer.elapsed / duration);
        p.y += 1000.0f * Time.deltaTime;
        transform.localPosition = p;
    }
}

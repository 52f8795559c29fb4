// Stand-in for NGUI's tweens (UITweener, TweenColor, TweenPosition): the factor runs from 0 to 1 over `duration`
// with Time.deltaTime, sampling the value each Update; the tween then disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;

    float _factor;

    protected void Update()
    {
        _factor = duration > 0f ? System.Math.Min(1f, _factor + Time.deltaTime / duration) : 1f;
        OnUpdate(_factor);
        if (_factor >= 1f) enabled = false;
    }

    public void ResetToBeginning()
    {
        _factor = 0f;
        OnUpdate(0f);
    }

    public void PlayForward()
    {
        enabled = true;
    }

    protected abstract void OnUpdate(float factor);

    protected static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float f)
    {
        GetComponent<UIWidget>().color = new Color(Lerp(from.r, to.r, f), Lerp(from.g, to.g, f), Lerp(from.b, to.b, f), Lerp(from.a, to.a, f));
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f)
    {
        transform.localPosition = new Vector3(Lerp(from.x, to.x, f), Lerp(from.y, to.y, f), Lerp(from.z, to.z, f));
    }
}

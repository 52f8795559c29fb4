// Stand-in for iTween: MoveTo (world position), ScaleTo (local scale) and ValueTo (float),
// Stop, Stop by type and StopByName, with the Hashtable keys the game passes (case-insensitive): name,
// position, scale, from, to, time (default 1), easetype (default easeOutExpo), onupdate(+target, +params),
// oncomplete(+target, +params). Each tween is an iTween component on its object: it starts on its first
// Update, advances with Time.deltaTime, applies the eased value, sends onupdate (ValueTo: with the current
// value) and at the end oncomplete by SendMessage, then removes itself.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Imitates the iTween tween library. Each static start call copies its arguments, with lower-cased
/// keys, into a new component on the target. On its first frame that component takes the start
/// value, then eases toward the target and sends its callbacks. Starting a tween here never stops
/// an older one of the same type on that object.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeOutExpo, easeOutElastic }

    string _type;
    string _name;
    Hashtable _args;
    float _time;
    float _elapsed;
    EaseType _ease;
    object _from, _to;
    bool _running, _stopped;

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

    public static void Stop(GameObject target) { Stop(target, t => true); }
    public static void Stop(GameObject target, string type) { Stop(target, t => t._type == type); }
    public static void StopByName(GameObject target, string name) { Stop(target, t => t._name == name); }

    static void Stop(GameObject target, Func<iTween, bool> match)
    {
        foreach (var tween in target.GetComponents<iTween>())
            if (!tween._stopped && match(tween)) tween.Kill();
    }

    static void Launch(GameObject target, string type, Hashtable args)
    {
        var lowered = new Hashtable();
        foreach (DictionaryEntry e in args) lowered[((string)e.Key).ToLower()] = e.Value;
        var tween = target.AddComponent<iTween>();
        tween._type = type;
        tween._args = lowered;
        tween._name = lowered["name"] as string;
        tween._time = lowered.ContainsKey("time") ? Convert.ToSingle(lowered["time"]) : 1f;
        tween._ease = lowered.ContainsKey("easetype") ? (EaseType)lowered["easetype"] : EaseType.easeOutExpo;
    }

    void Kill()
    {
        _stopped = true;
        enabled = false;
        Destroy(this);
    }

    void Update()
    {
        if (_stopped) return;
        if (!_running)
        {
            _running = true;
            _from = _type == "move" ? transform.position : _type == "scale" ? transform.localScale : _args["from"];
            _to = _args[_type == "move" ? "position" : _type == "scale" ? "scale" : "to"];
        }
        _elapsed += Time.deltaTime;
        float p = _time > 0f ? Math.Min(1f, _elapsed / _time) : 1f;
        object value = p >= 1f ? _to : Interpolate(_from, _to, Ease(_ease, p));
        if (_type == "move") transform.position = (Vector3)value;
        else if (_type == "scale") transform.localScale = (Vector3)value;

        if (_args.ContainsKey("onupdate")) Send("onupdate", _type == "value" ? value : _args["onupdateparams"]);
        if (p >= 1f)
        {
            Kill();
            if (_args.ContainsKey("oncomplete")) Send("oncomplete", _args["oncompleteparams"]);
        }
    }

    void Send(string callback, object arg)
    {
        var target = _args[callback + "target"] as GameObject;
        if (target == null) target = gameObject;
        target.SendMessage((string)_args[callback], arg, SendMessageOptions.DontRequireReceiver);
    }

    static object Interpolate(object from, object to, float t)
    {
        if (from is Vector3)
        {
            Vector3 a = (Vector3)from, b = (Vector3)to;
            return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
        }
        return Lerp(Convert.ToSingle(from), Convert.ToSingle(to), t);
    }

    static float Lerp(float a, float b, float t) { return a + (b - a) * t; }

    static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return -t * (t - 2f);
            case EaseType.easeOutExpo: return 1f - (float)Math.Pow(2, -10 * t);
            case EaseType.easeOutElastic:
                return t <= 0f ? 0f : (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3)) + 1f;
            default: return t;
        }
    }
}

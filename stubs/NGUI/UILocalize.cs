// Stand-in for NGUI's UILocalize: sets its UILabel's text to Localization.Get(key) on Start, on
// OnEnable once started, and when the key is set after Start.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
    [SerializeField] string _key;
    bool _started;

    public string key
    {
        get { return _key; }
        set { _key = value; if (_started) Localize(); }
    }

    void OnEnable() { if (_started) Localize(); }

    void Start() { _started = true; Localize(); }

    void Localize()
    {
        var label = GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(_key)) label.text = Localization.Get(_key);
    }
}

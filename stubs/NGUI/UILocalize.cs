// Stand-in for NGUI's UILocalize: sets its UILabel's text to Localization.Get(key) on Start and when the key
// is set after Start.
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

    void Start() { _started = true; Localize(); }

    void Localize()
    {
        if (!string.IsNullOrEmpty(_key)) GetComponent<UILabel>().text = Localization.Get(_key);
    }
}

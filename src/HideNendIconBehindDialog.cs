/*
 * Hides the attached NendAdIcon while any dialog is current and shows it again when none is;
 * _hidden makes each Hide or Show run only once per change.
 */
using UnityEngine;

public class HideNendIconBehindDialog : MonoBehaviour
{
    NendAdIcon _icon;
    bool _hidden;

    void Awake()
    {
        _icon = GetComponent<NendAdIcon>();
    }

    void LateUpdate()
    {
        if (DialogManager.finder.cached.current && !_hidden)
        {
            _icon.Hide();
            _hidden = true;
        }
        else if (!DialogManager.finder.cached.current && _hidden)
        {
            _icon.Show();
            _hidden = false;
        }
    }
}

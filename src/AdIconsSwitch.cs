/*
 * Each time the object is enabled, it stays active when the ad-icon check returned True or Error
 * and is deactivated for None or False.
 */
using UnityEngine;

public class AdIconsSwitch : MonoBehaviour
{
    void OnEnable()
    {
        var adIcons = AdControllerChecker.finder.cached.adIcons;
        
        if (adIcons == AdControllerRequest.Result.True || adIcons == AdControllerRequest.Result.Error)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}

using UnityEngine;

/// <summary>
/// Asks the ad controller once per setting at start and keeps the answers; each reads None until
/// answered (and stays None when ad control is off).
/// </summary>
public class AdControllerChecker : MonoBehaviour
{
    public static readonly ComponentFinderWithTag<AdControllerChecker> finder = new ComponentFinderWithTag<AdControllerChecker>("AdControllerChecker");

    AdControllerRequest.Result _adIcons;
    AdControllerRequest.Result _snsReward;
    AdControllerRequest.Result _lineStore;

    #region Accessors

    public AdControllerRequest.Result adIcons
    {
        get { return _adIcons; }
    }

    public AdControllerRequest.Result snsReward
    {
        get { return _snsReward; }
    }

    public AdControllerRequest.Result lineStore
    {
        get { return _lineStore; }
    }

    #endregion

    #region Unity interface

    void Start()
    {
        AppAdControllerRequest.Create("adicons", result => _adIcons = result);
        AppAdControllerRequest.Create("snsreward", result => _snsReward = result);
        AppAdControllerRequest.Create("linestore", result => _lineStore = result);
    }

    #endregion
}

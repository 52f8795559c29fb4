// Stand-in for the Google Ads interstitial component (LightGameFramework.GoogleAds.GoogleAdsInterstitialAd):
// when its object is activated the ad shows (printed) and stays open until Close() (host or test), which
// raises OnInterstitialFinished.
using System;
using UnityEngine;

namespace LightGameFramework.GoogleAds
{
    public class GoogleAdsInterstitialAd : MonoBehaviour
    {
        /// <summary>The ad on screen, or null.</summary>
        public static GoogleAdsInterstitialAd shown;

        public event EventHandler OnInterstitialFinished;

        void OnEnable()
        {
            shown = this;
            Debug.Log("GoogleAdsInterstitialAd: showing " + name + ".");
        }

        void OnDisable()
        {
            if (shown == this) shown = null;
        }

        /// <summary>Host/test: the user closes the ad.</summary>
        public void Close()
        {
            shown = null;
            Debug.Log("GoogleAdsInterstitialAd: closed " + name + ".");
            if (OnInterstitialFinished != null) OnInterstitialFinished(this, EventArgs.Empty);
        }
    }
}

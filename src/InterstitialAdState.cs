/*
 * A state that shows the ad object on enter and hides it on exit. The finish handler is attached
 * only while the state is active, and when the ad finishes it returns the state manager to None.
 */
using UnityEngine;
using System;
using System.Collections;
using LightGameFramework.GoogleAds;

public class InterstitialAdState : MonoBehaviour, IState
{
    public StateManager stateManager;
    public GoogleAdsInterstitialAd ad;

    public void OnEnter(Hashtable parameters)
    {
        ad.OnInterstitialFinished += OnInterstitialFinished;
        ad.gameObject.SetActive(true);
    }

    public void OnExit()
    {
        ad.gameObject.SetActive(false);
        ad.OnInterstitialFinished -= OnInterstitialFinished;
    }

    void OnInterstitialFinished(object sender, EventArgs e)
    {
        stateManager.ChangeState("None", null);
    }
}

// Stand-in for the Tapjoy plugin (TapjoyPlugin, TapjoyViewType): a point balance that starts at 0 and grows
// only by Credit (a test's call); GetTapPoints answers the balance through getTapPointsSucceeded, SpendTapPoints
// takes points off, and the offerwall (ShowOffers) raises viewOpened and stays open until CloseOffers (host or
// test) raises viewClosed.
using System;
using UnityEngine;

public enum TapjoyViewType { FULL_SCREEN_AD }

public static class TapjoyPlugin
{
    public static event Action<int> getTapPointsSucceeded;
    public static event Action<TapjoyViewType> viewOpened;
    public static event Action<TapjoyViewType> viewClosed;

    static int _points;
    static bool _offersOpen;

    static TapjoyPlugin()
    {
        EngineLoop.resetting += () => { _points = 0; _offersOpen = false; getTapPointsSucceeded = null; viewOpened = null; viewClosed = null; };
    }

    public static void GetTapPoints()
    {
        Debug.Log(string.Format("Tapjoy: the balance is {0} points.", _points));
        if (getTapPointsSucceeded != null) getTapPointsSucceeded(_points);
    }

    public static void SpendTapPoints(int points)
    {
        if (points > _points) { Debug.Log(string.Format("Tapjoy: cannot spend {0} of {1} points.", points, _points)); return; }
        _points -= points;
        Debug.Log(string.Format("Tapjoy: spent {0} points, {1} left.", points, _points));
    }

    public static void ShowOffers()
    {
        if (_offersOpen) return;
        _offersOpen = true;
        Debug.Log("Tapjoy: offerwall opened.");
        if (viewOpened != null) viewOpened(TapjoyViewType.FULL_SCREEN_AD);
    }

    /// <summary>Host/test: the user closes the offerwall.</summary>
    public static void CloseOffers()
    {
        if (!_offersOpen) return;
        _offersOpen = false;
        Debug.Log("Tapjoy: offerwall closed.");
        if (viewClosed != null) viewClosed(TapjoyViewType.FULL_SCREEN_AD);
    }

    /// <summary>Test only: the user earns points on the offerwall.</summary>
    public static void Credit(int points)
    {
        _points += points;
    }
}

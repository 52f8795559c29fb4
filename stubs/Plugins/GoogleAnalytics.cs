// Stand-in for the Google Analytics plugin (GoogleAnalytics.SharedInstance): prints each hit it is asked to
// send, with the app version set on it.
using UnityEngine;

public class GoogleAnalytics
{
    public static readonly GoogleAnalytics SharedInstance = new GoogleAnalytics();

    public string appversion;
    public readonly Tracker Analytics;

    GoogleAnalytics() { Analytics = new Tracker(this); }

    public class Tracker
    {
        readonly GoogleAnalytics _owner;

        internal Tracker(GoogleAnalytics owner) { _owner = owner; }

        public void TrackEvent(string category, string action, string label, int value)
        {
            Debug.Log(string.Format("GoogleAnalytics event: category={0} action={1} label={2} value={3} appversion={4}",
                category, action, label, value, _owner.appversion));
        }

        public void TrackAppview(string contentDescription)
        {
            Debug.Log(string.Format("GoogleAnalytics appview: {0} appversion={1}", contentDescription, _owner.appversion));
        }
    }
}

/*
 * Decides which popup, if any, appears at boot, on resume and on returning to Home. Boot and
 * resume schedule ShowPopup, which does nothing below full tutorial progress. Above it, the login
 * bonus comes first, then the first-time review request, and only then an interstitial through the
 * state manager. Home arrivals are counted in PlayerPrefs and request an ad on every fifth.
 */
using UnityEngine;

public class BootPopupManager : MonoBehaviour
{
    public StateManager interstitalAdStates;

    EventScheduler _scheduler;
    EventScheduler.Event _currentEvent;
    
    static int adCount
    {
        get { return PlayerPrefs.GetInt("adCount", 1); }
        set { PlayerPrefs.SetInt("adCount", value); }
    }

    static LoginBonusManager loginBonusManager
    {
        get { return LoginBonusManager.finder.cached; }
    }

    void Awake()
    {
        _scheduler = gameObject.AddComponent<EventScheduler>();
        // The scheduler's clock reads Time.frameCount, so its delays count frames.
        _scheduler.time = () => Time.frameCount;
    }

    void Start()
    {
        ScreenManager.finder.cached.stateManager.stateChanged += OnScreenChanged;
        _currentEvent = _scheduler.ScheduleEvent(() => { ShowPopup("Boot"); }, 0f);
    }

    void OnApplicationPause(bool pause)
    {
        if (ScreenManager.finder.cached.stateManager.currentStateName == "PurchasableItems")
        {
            // ガチャ画面では一切表示しない
            return;
        }

        if (!pause)
        {
            // 再開時は前のイベントをキャンセルして表示する
            _scheduler.CancelEvent(_currentEvent);
            // Cancelling the still-pending event first leaves at most one queued popup.
            _currentEvent = _scheduler.ScheduleEvent(() => { ShowPopup("Reboot"); }, 0f);
        }
    }

    void ShowPopup(string interstitial)
    {
        // ゲーム進行度が100%になるまでは表示されない
        if (DataFinder.Cached<ITutorialData>().progress < 100)
        {
            return;
        }

        // ログインボーナスの獲得時は広告を表示しない
        var loginBonusFlag = loginBonusManager.CheckLoginBonus();
        if (loginBonusFlag)
        {
            return;
        }

        // お気に入りレビュー報酬
        var reviewRequestFlag = ShowReviewRequest();
        if (reviewRequestFlag)
        {
            return;
        }

        // インタースティシャル広告
        ShowInterstitial(interstitial);
    }

    bool ShowReviewRequest()
    {
        // お気に入りレビュー報酬
        return ReviewRequestWithReward.finder.cached.ShowIfFirstTime();
    }

    void ShowInterstitial(string state)
    {
        // An ad starts only from the None state, so an ad that is already showing is never
        // replaced.
        if (interstitalAdStates.currentStateName != "None")
        {
            return;
        }

        // Tapjoyのオファーウォールが開いている間は表示されない
        if (TapjoyManager.finder.cached.isViewOpen)
        {
            return;
        }

        interstitalAdStates.ChangeState(state, null);
    }

    void OnScreenChanged(object sender, StateChangedEventArgs e)
    {
        if (e.to == "Home")
        {
            // With the default count of 1, arrivals one to four see 1 to 4 and skip, the fifth
            // sees 5 and shows the ad, and the count keeps growing across sessions.
            if (adCount % 5 == 0)
            {
                ShowInterstitial("ComeBackToHome");
            }
            ++adCount;
        }
    }
}

// Boot popups, login bonus, review reward, ads, Tapjoy, notifications, analytics and language through the booted game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Boot-time behaviour is tested by seeding a save with a finished tutorial, booting through the
/// harness and driving the game with scripted commands, then checking dialogs, saved counters, the
/// interstitial state, logs and scheduled reminders. BootAfter sets how many days back the last
/// login bonus was, and that choice decides which bonus dialog the boot opens. The static helpers
/// look their objects up again on every access, so each one reflects the latest boot.
/// </summary>
public class BootTests : GameHarness
{
    static LoginBonusSettings bonus { get { return AppSettingsManager.cachedSettings.loginBonusSettings; } }
    /// <summary>
    /// This is the interstitial state machine of the active boot popup manager. The tests see it as
    /// None, as Reboot after a resume, and as ComeBackToHome on an arrival at Home.
    /// </summary>
    static StateManager ads { get { return Example.Host.FindActive("BootPopupManager").GetComponent<BootPopupManager>().interstitalAdStates; } }
    /// <summary>
    /// Null when no dialog is open, as the first test checks.
    /// </summary>
    static Dialog dialog { get { return DialogManager.finder.cached.current; } }

    /// <summary>Boots a finished tutorial whose last login bonus was the given days back (null: never).</summary>
    void BootAfter(double? daysBack, int streak = 1, int total = 1, string more = "")
    {
        // The doubled braces are literal braces for string.Format, and the time is a UTC ToBinary
        // value. For example, daysBack 8, streak 4, total 6 saves a last update eight days ago
        // with 4 consecutive and 6 total days. A null daysBack leaves the entry out.
        var login = daysBack.HasValue ? string.Format(CultureInfo.InvariantCulture,
            ",\"login_bonus\":{{\"last_updated_at\":{0},\"continous_login_days\":{1},\"total_login_days\":{2}}}",
            DateTime.UtcNow.AddDays(-daysBack.Value).ToBinary(), streak, total) : "";
        // Progress 100 skips the tutorial. The more text is spliced in before the closing brace,
        // so it must start with a comma.
        Seed("{\"tutorial\":{\"progress\":100}" + login + more + "}");
        Boot();
    }

    static string Text() { return dialog.GetComponent<LoginBonusDialog>().message.text; }
    static string Message() { return dialog.GetComponent<MessageDialog>().text; }

    [Fact]
    public void FirstLoginPaysStreakAndStartDashBonusesWithTheirDialogsAndNoOtherPopup()
    {
        BootAfter(null);
        Run("wait 3");
        Assert.Equal(bonus.FormatConsecutiveBonus(1), Text());
        Run("tap LoginBonusDialog(Clone)", "wait 1");
        Assert.Equal(bonus.FormatCumulativeBonus(1), Text());
        Run("tap LoginBonusDialog(Clone)", "wait 1");
        Assert.True(dialog == null);
        Assert.False(ReviewRequestWindow.isOpen);
        Assert.Equal("None", ads.currentStateName);
        Assert.Equal(150, Saved("countable_items", "money"));
        Assert.Equal(1, Saved("countable_items", "booster"));
        Assert.Equal(1, Saved("login_bonus", "continous_login_days"));
        Assert.Equal(1, Saved("login_bonus", "total_login_days"));
        Assert.Empty(EngineLoop.errors);
    }

    [Fact]
    public void ALoginOneDayLaterPaysTheTwoDayStreak()
    {
        BootAfter(1);
        Run("wait 1");
        Assert.Equal(bonus.FormatConsecutiveBonus(2), Text());
        Assert.Equal(2, Saved("login_bonus", "continous_login_days"));
        Assert.Equal(2, Saved("login_bonus", "total_login_days"));
        Assert.Equal(200, Saved("countable_items", "money"));
    }

    [Fact]
    public void EightDaysAwayPaysTheAbsenceBonusAndResetsTheStreak()
    {
        // After eight days away the absence bonus is paid instead of a streak bonus. The streak of
        // 4 drops to 0, yet the total still rises from 6 to 7.
        BootAfter(8, streak: 4, total: 6);
        Run("wait 1");
        Assert.Equal(bonus.FormatAbsenceBonus(8), Text());
        Assert.Equal(0, Saved("login_bonus", "continous_login_days"));
        Assert.Equal(7, Saved("login_bonus", "total_login_days"));
        Assert.Equal(300, Saved("countable_items", "money"));
        Assert.Equal(3, Saved("countable_items", "booster"));
    }

    [Fact]
    public void DaysTurnAtMidnightUtcPlusFiveAndAGapOfTwoDaysResetsTheStreakAndCountsTheDayOnce()
    {
        BootAfter(0);
        Run("wait 1");
        var data = DataFinder.Cached<ILoginBonusData>();
        var manager = LoginBonusManager.finder.cached;
        var local = DateTime.UtcNow.AddHours(5);
        // Midnight of the current UTC+5 date, given in UTC. At 20:00 UTC the local time is 01:00
        // of the next day, so dayStart is 00:00 of that day minus five hours, which is 19:00 UTC
        // today.
        var dayStart = new DateTime(local.Year, local.Month, local.Day, 0, 0, 0, DateTimeKind.Utc).AddHours(-5);
        data.lastUpdatedAt = dayStart;
        Assert.False(manager.CheckLoginBonus());
        data.lastUpdatedAt = dayStart.AddMinutes(-1);
        // One minute before the boundary lies on the previous game day, so a bonus is paid and the
        // streak rises from 1 to 2.
        Assert.True(manager.CheckLoginBonus());
        Assert.Equal(2, data.continuousLoginDays);
        var twoDaysBack = DateTime.UtcNow.AddDays(-2);
        data.totalLoginDays = 11;
        data.lastUpdatedAt = twoDaysBack;
        // A two-day gap pays nothing and returns false, but it still resets the streak and adds
        // one to the total.
        Assert.False(manager.CheckLoginBonus());
        Assert.Equal(0, data.continuousLoginDays);
        Assert.Equal(12, data.totalLoginDays);
        // A day that gave no bonus still counts as the last login, so the next launch that day adds nothing.
        Assert.False(manager.CheckLoginBonus());
        Assert.Equal(12, data.totalLoginDays);
    }

    [Fact]
    public void PauseSchedulesTheSixRemindersAndResumeCancelsThemAndAsksForAReview()
    {
        BootAfter(0);
        AwaitAdControl(c => c.snsReward);
        Run("pause");
        var reminders = LightGameNotificationScheduler.scheduled;
        // The delays in seconds are 20 minutes, 6 hours, 18 hours, and 7, 14 and 30 days, so index
        // 3 is the seven-day reminder.
        Assert.Equal(new[] { 1200, 21600, 64800, 604800, 1209600, 2592000 }, reminders.Select(n => n.delaySeconds));
        Assert.Equal(Localization.Get("NOTIFICATION_7_DAYS"), reminders[3].message);
        Run("resume");
        // The list taken before resume is now empty, so resume clears that same list instead of
        // swapping in a new one.
        Assert.Empty(reminders);
        Assert.True(ReviewRequestWindow.isOpen);
        Run("review later");
        Assert.False(ReviewRequestWithReward.reviewed);
    }

    [Fact]
    public void ReviewRewardPaysThreeBoostersOnceAndThenTheResumePopupIsAnAd()
    {
        BootAfter(0);
        AwaitAdControl(c => c.snsReward);
        Run("pause", "resume", "review yes");
        Assert.Equal(3, Saved("countable_items", "booster"));
        Assert.Equal(Localization.Get("REVIEW_REQUEST_REWARD_MESSAGE"), Message());
        // ShowAlways reopens the window after a review. The second yes pays nothing, and once
        // reviewed, the next resume shows the Reboot ad instead.
        ReviewRequestWithReward.finder.cached.ShowAlways();
        Run("review yes", "pause", "resume");
        Assert.Equal(3, Saved("countable_items", "booster"));
        Assert.False(ReviewRequestWindow.isOpen);
        Assert.Equal("Reboot", ads.currentStateName);
        Run("close ad");
    }

    [Fact]
    public void AnOpenAdTheOfferwallOrThePurchaseScreenKeepTheResumeAdAway()
    {
        BootAfter(0);
        Run("wait 3");
        ReviewRequestWithReward.reviewed = true;
        Run("pause", "resume");
        // This is the ad shown on the first resume. Assert.Same below shows that a resume while it
        // is still open brings no second ad.
        var shown = LightGameFramework.GoogleAds.GoogleAdsInterstitialAd.shown;
        Assert.Equal("Reboot", ads.currentStateName);
        Assert.Contains("GoogleAdsInterstitialAd: showing Reboot Ad.", EngineLoop.logs);
        Run("pause", "resume");
        Assert.Same(shown, LightGameFramework.GoogleAds.GoogleAdsInterstitialAd.shown);
        Run("close ad");
        Assert.Equal("None", ads.currentStateName);
        TapjoyPlugin.ShowOffers();
        Run("pause", "resume");
        Assert.Equal("None", ads.currentStateName);
        Run("close offerwall");
        Assert.Equal(Localization.Get("TAPJOY_VIEW_CLOSE_MESSAGE"), Message());
        ScreenManager.finder.cached.GoTo("PurchasableItems");
        Run("pause", "resume");
        Assert.Equal("None", ads.currentStateName);
    }

    [Fact]
    public void EveryFifthArrivalAtHomeShowsTheComeBackAd()
    {
        BootAfter(0);
        Run("wait 1");
        var screens = ScreenManager.finder.cached;
        // This local count hides the static ads property, hence the BootTests.ads below.
        int ads = 0;
        for (int i = 0; i < 5; i++)
        {
            // adCount is read before each trip, with 1 when unset. If it rises by one per arrival,
            // five trips in a row include exactly one multiple of five, which the final assert
            // requires.
            var fifth = PlayerPrefs.GetInt("adCount", 1) % 5 == 0;
            screens.GoTo("Field");
            screens.GoTo("Home");
            Assert.Equal(fifth ? "ComeBackToHome" : "None", BootTests.ads.currentStateName);
            if (fifth) { ads++; Run("close ad"); }
        }
        Assert.Equal(1, ads);
    }

    [Fact]
    public void TapjoyPointsBecomeSavedPPWithAMessage()
    {
        BootAfter(0, more: ",\"countable_items\":{\"money\":0}");
        TapjoyPlugin.Credit(250);
        Run("wait 1");
        Assert.Equal(250, Saved("countable_items", "money"));
        Assert.Equal("You have received 250 PP!", Message());
        Run("pause", "resume");
        Assert.Equal(250, Saved("countable_items", "money"));
    }

    [Fact]
    public void AFailedAdControlRequestCountsAsOnAndTheIconsHideBehindDialogs()
    {
        BootAfter(0);
        AwaitAdControl(c => c.snsReward);
        var checker = AdControllerChecker.finder.cached;
        // With no network both flags end in Error, yet the ad icons still appear on the field, so
        // an error counts as on.
        Assert.Equal(AdControllerRequest.Result.Error, checker.adIcons);
        Assert.Equal(AdControllerRequest.Result.Error, checker.snsReward);
        ScreenManager.finder.cached.GoTo("Field");
        Assert.NotNull(Example.Host.FindActive("Ad Icons"));
        DialogManager.finder.cached.ShowDialog<MessageDialog>();
        Run("wait 0.1");
        Assert.Contains("NendAdIcon: hidden.", EngineLoop.logs);
        Assert.Contains("AMoAd: SDK initialised.", EngineLoop.logs);
    }

    [Fact]
    public void AnalyticsLogsScreenViewsAndEventsInCategoryActionLabelOrderWithTheVersion()
    {
        BootAfter(0);
        ScreenManager.finder.cached.GoTo("Field");
        GA.TrackEvent("CollectionView", "ItemClicked", "Afro", 2);
        var version = BundleVersion.bundleVersion;
        Assert.Contains("GA.TrackAppview: Field", EngineLoop.logs);
        Assert.Contains("GoogleAnalytics appview: Field appversion=" + version, EngineLoop.logs);
        Assert.Contains("GoogleAnalytics event: category=CollectionView action=ItemClicked label=Afro value=2 appversion=" + version, EngineLoop.logs);
    }

    [Fact]
    public void TheLanguageAndTheLabelsFollowTheDevice()
    {
        var culture = CultureInfo.CurrentUICulture;
        try
        {
            // French is expected to fall back to English. StartsWith is used because the label
            // goes on after the day text.
            foreach (var (device, language, text) in new[] { ("ja-JP", "Japanese", "連続ログイン1日目"), ("zh-CN", "SimplifiedChinese", "连续登录第1天"), ("fr-FR", "English", "Day 1 in a row") })
            {
                CultureInfo.CurrentUICulture = new CultureInfo(device);
                BootAfter(null);
                Assert.Equal(language, Localization.language);
                Assert.StartsWith(text, Text());
            }
        }
        finally { CultureInfo.CurrentUICulture = culture; }
    }
}

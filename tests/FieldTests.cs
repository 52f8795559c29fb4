// The sheep field (sheep, harvest, time away, saving, ad dialog, debug panel) and the fever (booster button,
// sped-up field, sheep god, no-booster SNS dialog), driven through the booted game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The sheep field and the fever are tested by seeding a save and opening the field, then driving
/// holds, taps, waits and debug-panel buttons. The save has a finished tutorial, today's bonus
/// taken, chosen booster and wool counts and naked sheep in chosen holders. The field has nine
/// holders, named 1 to 9, and a new sheep appears every ten seconds, as the timing and time-away
/// tests show. The helpers read the cached Field on each call. The logout field keeps the time
/// written into the save so that later checks can compare against it.
/// </summary>
public class FieldTests : GameHarness
{
    /// <summary>
    /// Set by every OpenField call; without away it is simply the current time.
    /// </summary>
    DateTime logout;

    /// <summary>Boots with a finished tutorial and today's login bonus taken, waits for the ad control's answer
    /// (an error here: no network), then opens the field.</summary>
    void OpenField(string[] naked = null, int boosters = 0, int wool = 0, double? away = null)
    {
        // Each named holder gets a Normal sheep born now in the Naked state. Unnamed holders start
        // empty and are filled with woolly sheep when the field opens.
        var field = new Dictionary<string, object>
        {
            ["items"] = (naked ?? new string[0]).Select(h => new Dictionary<string, object>
                { ["id"] = "Normal", ["birthtime"] = DateTime.UtcNow.ToBinary(), ["state"] = "Naked", ["holder"] = h }).ToArray(),
        };
        logout = DateTime.UtcNow.AddSeconds(-away.GetValueOrDefault());
        // Written only when away is given, as an invariant-culture string, which keeps whole
        // seconds only.
        if (away.HasValue) field["logout_time"] = logout.ToString(CultureInfo.InvariantCulture);
        Seed(System.Text.Json.JsonSerializer.Serialize(new Dictionary<string, object>
        {
            ["tutorial"] = new Dictionary<string, object> { ["progress"] = 100 },
            ["login_bonus"] = new Dictionary<string, object> { ["last_updated_at"] = DateTime.UtcNow.ToBinary(), ["total_login_days"] = 1, ["continous_login_days"] = 1 },
            ["countable_items"] = new Dictionary<string, object> { ["booster"] = boosters, ["wool"] = wool },
            ["field"] = field,
        }));
        Boot();
        AwaitAdControl(c => c.adIcons);
        Run("wait 0.1", "tap FieldButton", "wait 0.1");
    }

    static readonly string[] allNaked = { "1", "2", "3", "4", "5", "6", "7", "8", "9" };
    static Field field { get { return Field.finder.cached; } }
    static FieldItem Item(string holder) { return field.itemHolders.First(h => h.id == holder).item; }
    static int Woolly() { return field.items.Count(i => i.status.harvestable); }
    static int Count(string name) { return EngineLoop.sceneObjects.Count(go => go.name == name); }
    static GameObject Active(string name) { return Example.Host.FindActive(name); }
    List<object> SavedItems() { return (List<object>)Saved("field")["items"]; }
    string HoldOn(string holder) { var p = Item(holder).transform.position; return string.Format(CultureInfo.InvariantCulture, "hold {0} {1}", p.x, p.y); }

    [Fact]
    public void OpeningRestoresTheSavedSheepAndFillsEveryEmptyHolderWithAWoollyOne()
    {
        OpenField(naked: new[] { "2" });
        Assert.Equal(9, field.items.Count());
        Assert.False(Item("2").status.harvestable);
        Assert.Equal(8, Woolly());
        Assert.Equal("Woolly", Item("1").stateManager.currentStateName);
        Assert.Equal("Field", PlayerPrefs.GetString("lastBGM"));
        Assert.Empty(EngineLoop.errors);
    }

    [Fact]
    public void ANewSheepIsPlacedOverANakedOneEveryGenerationTime()
    {
        OpenField(naked: allNaked);
        // Nine naked sheep leave no free holder. The first new sheep appears between 9.6 and 10.2
        // seconds, which fits the ten-second interval.
        Run("wait 9.6");
        Assert.Equal(0, Woolly());
        Run("wait 0.6");
        Assert.Equal(1, Woolly());
    }

    [Fact]
    public void NoSheepIsMadeWhenGenerationTimeIsZero()
    {
        OpenField(naked: allNaked);
        var generator = field.GetComponent<FieldItemGenerator>();
        // A zero interval must make no sheep, and SkipTime then returns 0 for any span.
        generator.generationTime = 0;
        Run("wait 11");
        Assert.Equal(0, generator.SkipTime(100));
        Assert.Equal(0, Woolly());
    }

    /// <summary>
    /// 25 seconds away covers two whole ten-second intervals and 3 seconds covers none. de-DE
    /// checks that the saved time is read the same under a device culture with a different date
    /// format.
    /// </summary>
    [Theory]
    [InlineData(25, 2, "")]
    [InlineData(3, 0, "")]
    [InlineData(25, 2, "de-DE")]
    public void TimeAwayAgesTheSheepAndAddsOneSheepPerWholeInterval(double away, int made, string deviceCulture)
    {
        var before = DateTime.UtcNow;
        var culture = CultureInfo.CurrentCulture;
        // An empty name gives the invariant culture.
        CultureInfo.CurrentCulture = new CultureInfo(deviceCulture);
        try { OpenField(naked: allNaked, away: away); }
        finally { CultureInfo.CurrentCulture = culture; }
        // This round-trip drops the fractions of a second, so saved equals the logout as actually
        // stored.
        var saved = DateTime.Parse(logout.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        // Whole intervals of the time from the saved logout to the opening, which the boot itself lengthens.
        Assert.InRange(Woolly(), made, (int)((DateTime.UtcNow - saved).TotalSeconds / 10));
        // Time shorter than an interval is kept for the next start: it neither ages the sheep nor moves the logout time.
        Assert.Equal(Woolly() > 0, field.items.Where(i => !i.status.harvestable).All(i => i.status.birthtime < before.AddSeconds(1 - away)));
        Assert.Equal(Woolly() > 0, DataFinder.Cached<IFieldData>().logoutTime.Value > saved);
    }

    [Fact]
    public void HoldingOnAWoollySheepShearsItOnceAndSavesTheWool()
    {
        // Shearing one sheep adds 5 wool to the seeded 3, makes three Small clones and one sound,
        // and saves the game once.
        OpenField(wool: 3);
        Run("wait 0.5");
        EngineLoop.logs.Clear();
        Run(HoldOn("1"), "wait 0.4");
        Assert.Equal(3, Count("Small(Clone)"));
        Assert.Equal(1, Count("Harvest Sound(Clone)"));
        Run("wait 1.5", "release");
        Assert.Equal(8, Saved("countable_items", "wool"));
        Assert.Equal(1, EngineLoop.logs.Count(l => l == "Game saved."));
        Assert.Equal("Naked", Item("1").stateManager.currentStateName);
        Assert.True(Item("1").GetComponent<SheepRandomWalker>().enabled);
        // N0 uses the current culture, as the label does.
        Assert.Equal(string.Format("{0:N0}m", 8), Active("WoolCount").GetComponentInChildren<UILabel>().text);
        Assert.Empty(EngineLoop.errors);
    }

    [Fact]
    public void NoSheepIsShearedWhenNakedOrBehindAnOpenDialog()
    {
        // With one booster, the button opens a confirmation dialog; the hold on holder 2 happens
        // behind that dialog.
        OpenField(naked: new[] { "1" }, boosters: 1);
        Run(HoldOn("1"), "wait 1", "release");
        Assert.Equal("Naked", Item("1").stateManager.currentStateName);
        Run("tap FlowerFoodButton", "wait 0.5");
        EngineLoop.logs.Clear();
        Run(HoldOn("2"), "wait 2", "release");
        Assert.Equal("Woolly", Item("2").stateManager.currentStateName);
        Assert.Equal(0, DataFinder.Cached<ICountableItemsData>().Wool().count);
        Assert.DoesNotContain("Game saved.", EngineLoop.logs);
    }

    [Fact]
    public void TheFieldIsDumpedWhenLeftAndRestoredOnTheNextLaunch()
    {
        OpenField();
        Run(HoldOn("5"), "wait 1", "release", "tap BackButton");
        Assert.Equal("Home", ScreenManager.finder.cached.stateManager.currentStateName);
        // Leaving the field writes its items into IFieldData before the quit saves them. The sheep
        // sheared just before leaving is dumped as Naked.
        var dumped = DataFinder.Cached<IFieldData>().fieldItems.Cast<System.Collections.IDictionary>();
        Assert.Equal("Naked", dumped.Single(d => (string)d["holder"] == "5")["state"]);
        Example.Host.Quit();
        var saved = SavedItems().Cast<IDictionary<string, object>>().ToList();
        Assert.Equal(9, saved.Count);

        // This boot has no new Seed, so it loads what the quit saved.
        Boot();
        Run("wait 0.1", "tap FieldButton", "wait 0.1");
        foreach (var s in saved)
        {
            var item = Item((string)s["holder"]);
            Assert.Equal((string)s["state"] == "Woolly", item.status.harvestable);
            // Birthtimes are saved as ToBinary numbers and may come back as any numeric type,
            // hence Convert; five seconds allows for the time the reboot takes.
            Assert.True((DateTime.FromBinary(Convert.ToInt64(s["birthtime"])) - item.status.birthtime).TotalSeconds < 5);
        }
    }

    [Fact]
    public void AfterTheTutorialAFieldWithFewWoollySheepShowsTheAdDialogAfterHalfASecond()
    {
        OpenField(naked: allNaked);
        Assert.True(AdControllerChecker.finder.cached.adIcons == AdControllerRequest.Result.Error);
        Assert.Null(DialogManager.finder.cached.current);
        Run("wait 0.5");
        Assert.NotNull(DialogManager.finder.cached.current.GetComponent<AdDialog>());
    }

    [Fact]
    public void TheDebugPanelShowsTheCountdownResetsTheFieldSetsBoostersAndSkipsTime()
    {
        OpenField(boosters: 4);
        Run("wait 0.1");
        // The countdown to the next sheep reads 9 seconds just after opening.
        Assert.Contains(" 9 秒", GUI.drawnTexts);
        Run("gui 畑をリセット", "wait 0.1");
        Assert.Empty(field.items);
        Run("gui +1");
        Assert.Equal(5, Saved("countable_items", "booster"));
        Run("gui リセット");
        Assert.Equal(0, Saved("countable_items", "booster"));
        // After the reset the field is empty. One minute is six ten-second intervals, giving 6
        // sheep; fifteen minutes would give 90, but there are only nine holders.
        Run("gui 1 分");
        Assert.Equal(6, field.items.Count());
        Run("gui 15 分");
        Assert.Equal(9, field.items.Count());
    }

    [Fact]
    public void OKStartsAFeverThatSpeedsTheFieldAndSpendsOneBoosterAtItsEnd()
    {
        OpenField(naked: new[] { "1", "2", "3" }, boosters: 2);
        var cloud = Active("Cloud 1").transform;
        Assert.NotNull(Active("Ad Icons"));
        Run("tap FlowerFoodButton");
        Assert.NotNull(DialogManager.finder.cached.current.GetComponent<ConfirmationDialog>());
        // OK fills every holder with a woolly sheep, locks the back button, hides the ad icons and
        // switches the music.
        Run("wait 0.3", "tap OK Button", "wait 0.5");
        var fever = FeverManager.finder.cached;
        Assert.True(fever.isRunning);
        Assert.Equal(9, Woolly());
        Assert.Equal("Locked", Active("FieldBackButton").GetComponent<StateManager>().currentStateName);
        Assert.Null(Active("Ad Icons"));
        Assert.Equal("Fever", PlayerPrefs.GetString("lastBGM"));
        var x = cloud.localPosition.x;
        Run("wait 1");
        // During the fever the cloud moves about 200 units in one second.
        Assert.InRange(cloud.localPosition.x - x, 199f, 201f);
        Assert.True(Active("Progress").GetComponent<UISprite>().fillAmount > 0);
        Run("tap FlowerFoodButton");
        Assert.Null(DialogManager.finder.cached.current);
        Run("wait 2");
        Assert.True(Active("SheepGod").transform.localPosition.y >= 390);
        Assert.Equal("Front", Active("Sunshine").GetComponent<StateManager>().currentStateName);
        Run(HoldOn("4"), "release");
        // Wool sheared during the fever is not saved yet, and the booster is not spent yet.
        Assert.Equal(0, Saved("countable_items", "wool"));
        Assert.Equal(2, Saved("countable_items", "booster"));
        // At the fever's end the booster count drops from 2 to 1, the 5 sheared wool is saved, and
        // the field returns to normal speed.
        Run("wait 12");
        Assert.False(fever.isRunning);
        Assert.False(Active("SheepGod").GetComponent<SheepGod>().root.activeSelf);
        Assert.Equal(1, Saved("countable_items", "booster"));
        Assert.Equal(5, Saved("countable_items", "wool"));
        Assert.Equal("Field", PlayerPrefs.GetString("lastBGM"));
        Assert.Equal("Unlocked", Active("FieldBackButton").GetComponent<StateManager>().currentStateName);
        Assert.Equal(1, field.GetComponent<FieldItemGenerator>().timeScale);
        Assert.Equal("1", Active("BoostItemButton").GetComponentInChildren<UILabel>().text);
        Assert.Empty(EngineLoop.errors);
    }

    [Fact]
    public void CancelSpendsNothing()
    {
        OpenField(boosters: 2);
        Run("tap FlowerFoodButton", "wait 0.3", "tap Cancel Button", "wait 0.5");
        Assert.False(FeverManager.finder.cached.isRunning);
        Assert.Equal(2, DataFinder.Cached<ICountableItemsData>().Booster().count);
    }

    [Fact]
    public void TheBoosterLabelCapsAt99()
    {
        // Counts above 99 show as 99, and with boosters in stock the Progress sprite is not shown;
        // with none it shows, empty.
        OpenField(boosters: 150);
        Assert.Equal("99", Active("BoostItemButton").GetComponentInChildren<UILabel>().text);
        Assert.Null(Active("Progress"));
    }

    [Fact]
    public void PressingWithNoBoosterOpensTheSNSDialogWithTheCatsImage()
    {
        OpenField();
        Assert.Equal(0f, Active("Progress").GetComponent<UISprite>().fillAmount);
        Run("tap FlowerFoodButton");
        var dialog = DialogManager.finder.cached.current.GetComponent<SNSDialog>();
        Assert.Equal(Localization.Get("NO_FLOWER_FOOD_DIALOG_TITLE"), dialog.title);
        Assert.Equal(Localization.Get("NO_FLOWER_FOOD_DIALOG_TEXT"), dialog.text);
        var button = dialog.GetComponentInChildren<SNSButton>();
        Assert.Equal(Localization.Get("NO_FLOWER_FOOD_SNS_MESSAGE"), button.message);
        Assert.Equal(CharacterSNSTextures.GetTexture(CharacterManager.finder.cached.current), button.texture);
        Assert.NotNull(button.texture);
        Assert.False(FeverManager.finder.cached.isRunning);
    }
}

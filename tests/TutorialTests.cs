// The tutorial from an empty save folder to the end through the booted game, and its rules.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

public class TutorialTests : GameHarness
{
    /// <summary>
    /// The tutorial manager's phase state machine, whose state names are the phase names checked
    /// below.
    /// </summary>
    static StateManager phases { get { return TutorialManager.finder.cached.stateManager; } }
    int Progress() { return Saved("tutorial", "progress"); }

    /// <summary>Holds the touch on the field's sheep where they stand until the wool reaches the count.</summary>
    void Shear(int wool)
    {
        // The sheep are listed once, and each is held and released only while wool is below the
        // target, so the rest are skipped once it is reached.
        foreach (var sheep in UnityEngine.EngineLoop.sceneObjects.Where(go => go.activeInHierarchy && go.GetComponent<Sheep>()).ToArray())
            if (DataFinder.Cached<ICountableItemsData>().Wool().count < wool) Run(string.Format(CultureInfo.InvariantCulture, "hold {0} {1}", sheep.transform.position.x, sheep.transform.position.y), "release");
    }

    [Fact]
    public void AFreshSaveWalksThroughEveryPhaseToTheEnd()
    {
        Boot();
        // The starting phase is added by hand, because stateChanged reports only later changes.
        var visited = new List<string> { phases.currentStateName };
        phases.stateChanged += (sender, e) => visited.Add(e.to);
        Run("wait 1", "tap FieldButton", "wait 1");
        Shear(15);
        Run("wait 0.5", "tap FlowerFoodButton", "wait 0.5", "tap OK Button", "wait 1");
        Shear(45);
        Run("wait 15", "tap BackButton", "wait 1", "tap Ball", "wait 10", "tap TutorialDialog(Clone)", "wait 1");
        Run("tap TowerCollider2", "wait 5", "tap MovableArea", "wait 5");
        Run("tap ShopButton", "wait 1", "tap CageItemsButton", "wait 1", "tap CageItemsCell(Clone)", "wait 1", "tap OK Button", "wait 1",
            "tap CageItemsBackButton", "wait 1", "tap ShopBackButton", "wait 1");
        // The second ball play, now with R1 placed, levels up and evolves the cat, so the
        // level-up, evolution and message dialogs are tapped through.
        Run("tap TutorialDialog(Clone)", "wait 1", "tap Ball", "wait 10", "tap LevelUpDialog(Clone)", "wait 2", "tap LevelUpDialog(Clone)",
            "wait 2", "tap MessageDialog(Clone)", "wait 1", "tap DetailBackButton", "wait 1", "tap TutorialDialog(Clone)", "wait 1");
        Assert.Equal(new[] { "TutorialGoToFieldPhase", "TutorialHarvestWoolPhase", "TutorialFeverPhase", "TutorialGoBackToHomePhase",
            "TutorialPlayWithBallPhase", "TutorialPlayWithTowerPhase", "TutorialPlaceCageItemPhase", "TutorialEvolutionPhase",
            "TutorialCheckLoginBonusPhase", "TutorialCompletePhase" }, visited);
        Assert.Equal("Home", ScreenManager.finder.cached.stateManager.currentStateName);
        // An empty printed list means no tap in the whole run fell through to another object.
        Assert.Empty(printed);
        Example.Host.Quit();
        Assert.Equal(100, Progress());
        Assert.Equal("Afro", Saved("character")["current"]);
        Assert.Equal("R1", ((IDictionary<string, object>)Saved("cage_items")["Ball"])["current"]);
        Assert.Equal(1, Saved("login_bonus", "total_login_days"));
        Assert.Empty(UnityEngine.EngineLoop.errors);
    }

    [Fact]
    public void StoppingMidwayResumesAtTheSavedPhase()
    {
        Boot();
        Run("wait 1", "tap FieldButton", "wait 1");
        Example.Host.Quit();
        // Reaching the field saves progress 20, and the next boot resumes in the harvest phase on
        // the Field screen.
        Assert.Equal(20, Progress());
        Boot();
        Run("wait 1");
        Assert.Equal("TutorialHarvestWoolPhase", phases.currentStateName);
        Assert.Equal("Field", ScreenManager.finder.cached.stateManager.currentStateName);
    }

    [Fact]
    public void SavingIsLockedDuringTheTutorialAndFreedForGoodAt100()
    {
        // Progress 90 boots into the login bonus phase, where storage is locked.
        Seed("{\"tutorial\":{\"progress\":90}}");
        Boot();
        var storage = SaveManager.finder.cached.storage;
        Assert.Equal("TutorialCheckLoginBonusPhase", phases.currentStateName);
        Assert.True(storage.locker.isLocked);
        var saved = Saved("countable_items", "money");
        DataFinder.Cached<ICountableItemsData>().Money().Acquire(1000);
        SaveManager.finder.cached.Save();
        // Saving while locked leaves game.json unchanged, so the 1000 PP are not written.
        Assert.Equal(saved, Saved("countable_items", "money"));
        Run("wait 1");
        Assert.Equal("TutorialCompletePhase", phases.currentStateName);
        // Within a second the phase completes, unlocks storage and saves progress 100.
        Assert.False(storage.locker.isLocked);
        Assert.Equal(100, Progress());
    }

    [Fact]
    public void AGapInTheOrdersSkipsForwardAndThePhaseAskedForIsTheResumePoint()
    {
        Seed("{\"tutorial\":{\"progress\":46}}");
        Boot();
        Run("wait 0.1");
        // Progress 46 boots into the cage item phase but stays saved as 46.
        Assert.Equal("TutorialPlaceCageItemPhase", phases.currentStateName);
        Assert.Equal(46, Progress());
        // No phase has order 101, so GetPhase returns null.
        Assert.Null(TutorialManager.finder.cached.GetPhase(101));
    }
}

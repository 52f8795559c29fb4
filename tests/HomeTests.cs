// The cage (Home): the cat's life and touches, the tower, the ball play with level-ups and evolution,
// the litter, the level display, the sound and help buttons and the Home debug panel.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test boots a freshly seeded Home through BootHome. It reads results from two places: the
/// live objects (CatState, Active, Shown) and game.json (Money, Wool, Level, Litter), which only
/// holds what the game last wrote.
/// </summary>
public class HomeTests : GameHarness
{
    /// <summary>Boots onto Home with a finished tutorial, today's login bonus taken and the given save entries.</summary>
    void BootHome(int wool = 50, int level = 1, int exp = 0, string cat = "Normal", string ball = "DEFAULT", double? hoursSinceClean = 0)
    {
        // Progress 100 is the value the full tutorial run saves at its end. Times go in as
        // DateTime.ToBinary longs, and unlocked_characters lists only the current cat.
        var game = new Dictionary<string, object>
        {
            ["tutorial"] = new Dictionary<string, object> { ["progress"] = 100 },
            ["login_bonus"] = new Dictionary<string, object> { ["last_updated_at"] = DateTime.UtcNow.ToBinary(), ["total_login_days"] = 1, ["continous_login_days"] = 1 },
            ["countable_items"] = new Dictionary<string, object> { ["money"] = 0, ["wool"] = wool },
            ["character"] = new Dictionary<string, object> { ["level"] = level, ["exp"] = exp, ["current"] = cat, ["unlocked_characters"] = new[] { cat } },
            ["cage_items"] = new Dictionary<string, object> { ["Ball"] = new Dictionary<string, object> { ["current"] = ball } },
        };
        // A null hoursSinceClean leaves out the whole fun group, so the game finds no
        // last_clean_time; LitterRules uses this for the first-run case. Otherwise the clean time
        // is set that many hours back, e.g. 13 hours, which shows two litter.
        if (hoursSinceClean.HasValue)
            game["fun"] = new Dictionary<string, object> { ["last_clean_time"] = DateTime.UtcNow.AddHours(-hoursSinceClean.Value).ToBinary() };
        // The save is written with System.Text.Json, but the harness reads it back with MiniJSON,
        // so only plain objects, arrays, strings and numbers may go in.
        Seed(System.Text.Json.JsonSerializer.Serialize(game));
        Boot();
        // A 0.1 s wait runs the start-up frames, so Home objects exist before the test reads them.
        Run("wait 0.1");
    }

    /// <summary>
    /// These read game.json, not live data, so a change shows only once the game has saved it.
    /// </summary>
    int Money() { return Saved("countable_items", "money"); }
    int Wool() { return Saved("countable_items", "wool"); }
    int Level() { return Saved("character", "level"); }
    /// <summary>
    /// This throws if the save has no fun group or count yet, since the cast dictionary's indexer
    /// finds no key.
    /// </summary>
    int Litter() { return Saved("fun", "count"); }
    /// <summary>
    /// The current state name of the cat's AI, such as Walk, Idle, Touched or Entangled, compared
    /// as a string.
    /// </summary>
    static string CatState() { return Character.finder.cached.ai.stateManager.currentStateName; }
    static GameObject Active(string name) { return Example.Host.FindActive(name); }
    /// <summary>
    /// True only when an active object of that name was found; it says nothing of whether the
    /// object is on screen.
    /// </summary>
    static bool Shown(string name) { var go = Active(name); return go != null; }

    /// <summary>Taps the ball and waits for the play to end in the entangled cat.</summary>
    void Play()
    {
        Run("tap Ball");
        // Entangled is the state a play ends in; the 10 s limit covers the walk to the ball and
        // the play itself.
        Assert.True(Until(() => CatState() == "Entangled", 10));
    }

    /// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
    static bool Until(Func<bool> condition, float seconds)
    {
        // The limit counts game time summed from Time.deltaTime, not wall-clock time.
        for (var t = 0f; t < seconds; t += Time.deltaTime)
        {
            // The condition is checked before each frame and once more after the loop, so a state
            // reached on the last frame still counts.
            if (condition()) return true;
            EngineLoop.Step();
        }
        return condition();
    }

    [Fact]
    public void TappingTheFloorWalksTheCatThereFacingTheWay()
    {
        BootHome();
        var cat = Character.finder.cached.transform;
        // The target is on the far side of x = 0 from the cat, so the facing check means
        // something: a cat at x 0.3 walks to -0.7 and must end with scale x 1.
        var target = new Vector3(cat.position.x > 0 ? -0.7f : 0.7f, -0.6f, 0);
        // InvariantCulture keeps the decimal separator a dot on any machine, so the command parser
        // reads -0.7 rather than -0,7.
        Run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "tap Movable Area {0} {1}", target.x, target.y));
        Assert.Equal("Walk", CatState());
        Assert.True(Until(() => CatState() == "Idle", 8));
        Assert.True(Vector3.Distance(cat.position, target) < 0.01f);
        // Flip scale x is 1 after walking left and -1 after walking right.
        Assert.Equal(target.x < 0 ? 1 : -1, Character.finder.cached.flip.cachedTransform.localScale.x);
        // From Idle the cat starts walking again on its own within 2.1 s.
        Assert.True(Until(() => CatState() == "Walk", 2.1f));
        Assert.Empty(EngineLoop.errors);
    }

    [Fact]
    public void TheFirstTouchAfterAWalkPaysOnePPAndASecondNothing()
    {
        BootHome();
        // The test waits for a walk first, because only a touch that follows a walk pays.
        Assert.True(Until(() => CatState() == "Walk", 2.1f));
        Run("tap Character");
        Assert.Equal("Touched", CatState());
        Assert.Equal(1, Money());
        Assert.True(Until(() => CatState() == "Idle", 3));
        // The second touch comes from Idle with no walk in between, so money stays at 1.
        Run("tap Character", "wait 3");
        Assert.Equal(1, Money());
    }

    [Fact]
    public void ALonelyCatIsDelightedByATouchAndPaysTenPP()
    {
        BootHome();
        // Left alone, the cat turns Lonely within 40 s and shows a balloon; a touch then pays 10
        // PP and removes it.
        Assert.True(Until(() => CatState() == "Lonely", 40));
        Assert.NotNull(Character.finder.cached.GetComponentInChildren<Balloon>());
        Run("tap Character");
        Assert.Equal("Delighted", CatState());
        // Money is read from the save, so the test waits until the delighted reaction has paid and
        // the game has saved.
        Run("wait 0.2");
        Assert.Equal(10, Money());
        Assert.Null(Character.finder.cached.GetComponentInChildren<Balloon>());
        // Nothing enters WakeUp today; entered, it pays the same way and goes back to Idle.
        Character.finder.cached.ai.stateManager.ChangeState("WakeUp");
        // Entering WakeUp pays at once: 10 more, making 20.
        Assert.Equal(20, Money());
        Assert.True(Until(() => CatState() == "Idle", 1.1f));
        Assert.Empty(EngineLoop.errors);
    }

    [Fact]
    public void TappingTheTopFloorClimbsRestsPaysTheTowerNumberAndComesDown()
    {
        BootHome();
        Run("tap TowerCollider2", "wait 0.3");
        Assert.Equal("Jump", CatState());
        // A touch during the climb does not interrupt the jump.
        Run("tap Character");
        Assert.Equal("Jump", CatState());
        Assert.True(Until(() => CatState() == "Tower", 10));
        // The floor index is 2 while the cat rests on the top floor, yet the rest pays 3 PP.
        Assert.Equal(2, Character.finder.cached.GetComponent<CharacterFloorLocation>().current);
        Run("wait 0.1");
        Assert.Equal(3, Money());
        Assert.True(Until(() => CatState() == "Idle", 8));
        // Back on the floor the index returns to 0, and coming down pays nothing more.
        Assert.Equal(0, Character.finder.cached.GetComponent<CharacterFloorLocation>().current);
        Assert.Equal(3, Money());
        Assert.Empty(EngineLoop.errors);
    }

    [Fact]
    public void PlayingWithTheBallSpendsWoolForExperience()
    {
        BootHome(wool: 50);
        Play();
        Assert.Equal(40, Wool());
        // With exp 0 and 50 wool, a play spends 10 wool for 100 exp, 10 exp per wool.
        Assert.Equal(100, Saved("character", "exp"));
        Assert.Empty(EngineLoop.errors);
    }

    [Fact]
    public void ALevelUpWithTheR1BallEvolvesToAfroAndShowsBothDialogsThenTheDetail()
    {
        // With 290 exp, 1 wool (10 exp) reaches level 2, so only that 1 is spent (49 left), and
        // the R1 ball turns the Normal cat into Afro.
        BootHome(exp: 290, ball: "R1");
        Assert.Equal("R1", Ball.finder.cached.sprite.spriteName);
        Play();
        Assert.Equal(2, Level());
        Assert.Equal(49, Wool());
        Assert.Equal("Afro", Saved("character")["current"]);
        // The label updates in place; LevelUp shows first, and Evolution appears only after
        // tapping past it.
        Assert.Equal("Level 2", Active("Level Label").GetComponent<UILabel>().text);
        Assert.True(Shown("LevelUp"));
        Run("wait 1.5", "tap LevelUpDialog(Clone)", "wait 1");
        Assert.True(Shown("Evolution"));
        // A second dialog tap closes Evolution, a message dialog follows, and closing that lands
        // on CharacterDetail.
        Run("wait 0.5", "tap LevelUpDialog(Clone)", "wait 1", "tap MessageDialog(Clone)", "wait 1");
        Assert.Equal("CharacterDetail", ScreenManager.finder.cached.stateManager.currentStateName);
        Assert.Empty(EngineLoop.errors);
    }

    [Fact]
    public void PlayRules()
    {
        // Spent wool stops at what the next level needs: 50 exp left at 10 a wool is 5 wool.
        BootHome(wool: 50, exp: 250);
        // Each BootHome in this test reseeds and reboots the same folder, so every case starts
        // from its own save.
        Play();
        Assert.Equal(45, Wool());
        // The level still rises to 2.
        Assert.Equal(2, Level());
        // No wool: the ball is hidden and a play gives nothing.
        BootHome(wool: 0, exp: 10);
        // With no wool the ball sprite is disabled, so the tap falls through and the host prints
        // where it went.
        Assert.False(Ball.finder.cached.sprite.enabled);
        Run("tap Ball", "wait 3");
        Assert.Contains(printed, line => line.StartsWith("the touch went to"));
        Assert.Equal(10, Saved("character", "exp"));
        // The level stays at the settings' cap.
        BootHome(level: 40, exp: 26390);
        // Level 40 shows as Level MAX, and a play there leaves the level at 40.
        Assert.Equal("Level MAX", Active("Level Label").GetComponent<UILabel>().text);
        Play();
        Assert.Equal(40, Level());
        // The best form already: no evolution dialog.
        BootHome(exp: 290, cat: "Afro", ball: "R1");
        Play();
        // The Afro cat still levels up, so the level-up dialog is tapped past as usual, but no
        // evolution follows.
        Run("wait 1.5", "tap LevelUpDialog(Clone)", "wait 1");
        Assert.False(Shown("Evolution"));
        Assert.Equal("Afro", Saved("character")["current"]);
    }

    [Fact]
    public void AJumpOrAPlayCutShortLeavesNothingPendingAndTheCatClimbsAgain()
    {
        BootHome();
        // A first climb and descent, so the next steps start from Idle on the floor.
        Run("tap Tower Collider 1");
        Assert.True(Until(() => CatState() == "Tower", 10));
        Assert.True(Until(() => CatState() == "Idle", 8));
        // The ball's bounce calls the cat to play 0.6 s later, in the middle of the jump the tower tap starts.
        Run("tap Ball", "wait 0.1", "tap Tower Collider 1");
        // The tower tap wins at first: the cat is in Jump, and the delayed call then moves it into
        // Play within 1 s.
        Assert.Equal("Jump", CatState());
        Assert.True(Until(() => CatState() == "Play", 1));
        Assert.True(Until(() => CatState() == "Entangled", 10));
        Assert.True(Until(() => CatState() == "Idle", 10));
        // The tower still works after that play, so the cut-short jump left no pending state
        // behind.
        Run("tap Tower Collider 1");
        Assert.True(Until(() => CatState() == "Tower", 10));
        // A tap on the floor while the cat bats the ball ends the play with its reward; the next play starts afresh.
        Assert.True(Until(() => CatState() == "Idle", 8));
        Run("tap Ball");
        // This waits until the cat is batting the ball, not still walking to it.
        Assert.True(Until(() => CatState() == "Play" && !Character.finder.cached.walk.isWalking, 10));
        Run("tap Movable Area 0 -0.6");
        // 30 wool is 50 less 10 for the earlier play and 10 for this cut-short one, so the ended
        // play still took its cost.
        Assert.Equal(30, Wool());
        Assert.True(Until(() => CatState() == "Idle", 8));
        Run("tap Ball");
        Assert.True(Until(() => CatState() == "Play", 1));
        Run("wait 0.1");
        // The new play is still in Play after 0.1 s, so nothing left over from the ended play cut
        // it short.
        Assert.Equal("Play", CatState());
        Assert.Empty(EngineLoop.errors);
    }

    [Fact]
    public void TheLevelLabelShowsTheSavedLevel()
    {
        BootHome(level: 3, exp: 225);
        Assert.Equal("Level 3", Active("Level Label").GetComponent<UILabel>().text);
        // Level 3 with 225 exp fills the bar to one third, checked to 3 decimal places.
        Assert.Equal(1f / 3, Active("Exp Bar").GetComponent<UIProgressBar>().value, 3);
    }

    [Fact]
    public void TheSoundButtonTurnsTheMusicOffAndTheChoiceIsKept()
    {
        BootHome();
        Run("tap Sound Off Button");
        // Volume 0 is the off state and 1 the on state.
        Assert.Equal(0, AudioListener.volume);
        // The tap also logs an analytics event for the Home view.
        Assert.Contains(EngineLoop.logs, l => l.StartsWith("GoogleAnalytics event: category=HomeView action=Sound Off Button "));
        // The game reboots without reseeding, so it reads the sound choice the game itself stored.
        Boot();
        Run("wait 0.1");
        Assert.Equal("Off", Active("Sound Button").GetComponent<StateManager>().currentStateName);
        Assert.Equal(0, AudioListener.volume);
        Run("tap Sound On Button");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("On", Active("Sound Button").GetComponent<StateManager>().currentStateName);
    }

    [Fact]
    public void TheHelpDialogStepsThroughItsPagesAndCloses()
    {
        BootHome();
        Run("tap Help Button", "wait 0.5");
        Assert.True(Shown("Page1"));
        // Two Next taps reach the third page, and a third Next closes the dialog once its 0.5 s
        // has run.
        Run("tap Next Button", "tap Next Button");
        Assert.True(Shown("Page3"));
        Run("tap Next Button", "wait 0.5");
        Assert.False(Shown("HowToPlayDialog(Clone)"));
        // The config screen's back button returns to Home.
        Run("tap Config Button", "tap Back Button");
        Assert.Equal("Home", ScreenManager.finder.cached.stateManager.currentStateName);
    }

    [Fact]
    public void LitterGrowsWithTimeAndCleaningItPaysTwiceTheLitterboxNumber()
    {
        // 13 hours since the last clean shows two litter: Fun 2 but not Fun 3.
        BootHome(hoursSinceClean: 13);
        Assert.Equal("Cat", CageBackground.finder.cached.uiTexture.mainTexture.name);
        // A fresh save shows the Cat background texture and the DEFAULT litterbox sprite.
        Assert.Equal("DEFAULT", Active("Litterbox").GetComponent<UISprite>().spriteName);
        Assert.True(Shown("Fun 2") && !Shown("Fun 3"));
        Run("tap Litterbox");
        // Cleaning removes one of the two litter, leaving count 1, and pays 10 PP.
        Assert.Equal(10, Money());
        Assert.Equal(1, Litter());
        Assert.False(Shown("Fun 2"));
        // The Home debug panel command adds one litter, bringing Fun 2 back.
        Run("gui 汚す");
        Assert.Equal(2, Litter());
        Assert.True(Shown("Fun 2"));
        // Three more seconds of frames check that the change raises no errors.
        Run("wait 3");
        Assert.Empty(EngineLoop.errors);
    }

    [Fact]
    public void LitterRules()
    {
        // 8 hours shows one litter, and 40 hours shows three.
        BootHome(hoursSinceClean: 8);
        Assert.True(Shown("Fun 1") && !Shown("Fun 2"));
        BootHome(hoursSinceClean: 40);
        Assert.True(Shown("Fun 3"));
        Run("gui 汚す");
        // Three is the top count: the debug command does not raise it further.
        Assert.Equal(3, Litter());
        // Cleaning one of three leaves two, also for the next launch.
        BootHome(hoursSinceClean: 20);
        Run("tap Litterbox");
        // Quit saves the count of 2, which the next Boot reads back without reseeding.
        Example.Host.Quit();
        Boot();
        Run("wait 0.1");
        Assert.True(Shown("Fun 2") && !Shown("Fun 3"));
        // No litter, no pay; the first run only records the time.
        BootHome(hoursSinceClean: null);
        // With no last_clean_time there is no litter, so the tap cleans nothing and pays nothing,
        // yet Quit still saves a clean time.
        Run("tap Litterbox");
        Example.Host.Quit();
        Assert.Equal(0, Money());
        Assert.Equal(0, Litter());
        Assert.True(Saved("fun").ContainsKey("last_clean_time"));
    }
}

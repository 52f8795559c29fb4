// The start, the save and the loaded data: a level-up through the game's own objects, kept across launches.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests : GameHarness
{
    /// <summary>
    /// A minimal save holding only a finished tutorial; everything else comes from the game's
    /// defaults.
    /// </summary>
    const string finishedTutorial = "{\"tutorial\":{\"progress\":100}}";

    [Fact]
    public void LevelUpIsSavedOnQuitAndReadBackByTheNextLaunch()
    {
        Seed(finishedTutorial);
        Boot();
        Run("wait 1");
        var levelManager = Character.finder.cached.levelManager;
        bool levelUp;
        // Adding exactly expForNextLevel lifts level 1 to 2 and leaves 0 exp.
        levelManager.AddExp(levelManager.expForNextLevel, out levelUp);
        Assert.True(levelUp);
        // Quit writes the save read below, and the second Boot reads that same folder.
        Example.Host.Quit();
        Assert.Equal(2, Saved("character", "level"));
        Assert.Equal(0, Saved("character", "exp"));

        Boot();
        Run("wait 1");
        Assert.Equal(2, Character.finder.cached.levelManager.level);
        Assert.Empty(EngineLoop.errors);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AnEmptyFolderOrAnEmptySaveFileBootsIntoTheFirstTutorialPhase(bool emptySaveFile)
    {
        // An empty game.json must boot the same as no file at all.
        if (emptySaveFile) Seed("");
        Boot();
        Run("wait 1", "look");
        Assert.Equal("Home", ScreenManager.finder.cached.stateManager.currentStateName);
        Assert.Equal("TutorialGoToFieldPhase", TutorialManager.finder.cached.stateManager.currentStateName);
        Example.Host.Quit();
        // The resume point is the order asked for; a fresh save asked for 0.
        Assert.Equal(0, Saved("tutorial", "progress"));
        Assert.Empty(EngineLoop.errors);
    }

    [Fact]
    public void LoadedCharactersEvolveToAfroOnlyWithTheR1BallAtLevelTwo()
    {
        Seed(finishedTutorial);
        Boot();
        var settings = AppSettingsManager.cachedSettings;
        // Evolution needs both level 2 and the R1 ball: DEFAULT at level 2 stays Normal, and R1 at
        // level 1 gives null.
        Assert.Equal("Afro", settings.GetEvolution(new CatEvolutionRequirements(2, "R1", "DEFAULT", "DEFAULT")).id);
        Assert.Equal("Normal", settings.GetEvolution(new CatEvolutionRequirements(2, "DEFAULT", "DEFAULT", "DEFAULT")).id);
        Assert.Null(settings.GetEvolution(new CatEvolutionRequirements(1, "R1", "DEFAULT", "DEFAULT")));
    }
}

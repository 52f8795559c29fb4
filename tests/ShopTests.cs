// The shop: its menu, cage items and backgrounds bought with PP and placed (ShopTests); ShopHarness is
// the start shared with the collection and purchase tests.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Seeds only the tutorial, the login bonus and money; `more` adds or replaces whole top-level
/// groups.
/// </summary>
public abstract class ShopHarness : GameHarness
{
    /// <summary>Boots onto Home with a finished tutorial, today's login bonus taken, the PP and other save entries.</summary>
    protected void BootHome(int money, Dictionary<string, object> more = null)
    {
        var game = new Dictionary<string, object>
        {
            ["tutorial"] = new Dictionary<string, object> { ["progress"] = 100 },
            ["login_bonus"] = new Dictionary<string, object> { ["last_updated_at"] = DateTime.UtcNow.ToBinary(), ["total_login_days"] = 1, ["continous_login_days"] = 1 },
            ["countable_items"] = new Dictionary<string, object> { ["money"] = money },
        };
        // Later entries overwrite, so a countable_items group in `more` would replace the money
        // entry entirely.
        foreach (var entry in more ?? new Dictionary<string, object>()) game[entry.Key] = entry.Value;
        Seed(System.Text.Json.JsonSerializer.Serialize(game));
        Boot();
        Run("wait 0.1");
    }

    protected static string Screen() { return ScreenManager.finder.cached.stateManager.currentStateName; }
    /// <summary>
    /// Reads live data, unlike HomeTests' Money, so it sees changes the game has not saved.
    /// </summary>
    protected static int Money() { return DataFinder.Cached<ICountableItemsData>().Money().count; }
    protected static T[] Active<T>() where T : Component
    {
        // Returns every T on every active scene object, in scene order; the row-list checks depend
        // on that order.
        return EngineLoop.sceneObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).ToArray();
    }
    /// <summary>
    /// Disabled labels drop out of the list.
    /// </summary>
    protected static string[] Texts() { return Active<UILabel>().Where(l => l.enabled).Select(l => l.text).ToArray(); }

    /// <summary>Taps at this object's collider, as `tap NAME X Y` does for one of several cells of a name.</summary>
    protected void Click(Component target)
    {
        // Taps the collider's bounds centre through the host, so the normal tap path runs; the
        // target itself needs a Collider.
        var at = target.GetComponent<Collider>().bounds.center;
        Example.Host.Tap(target.name, at, printed.Add);
    }
}

public class ShopTests : ShopHarness
{
    /// <summary>
    /// The id must match exactly one active cell in the current tab.
    /// </summary>
    static CageItemsViewItem Cell(string id) { return Active<CageItemsViewItem>().Single(c => c.metadata.id == id); }
    /// <summary>
    /// Tests write unlockLevel on this live settings entry to change the lock the shop checks.
    /// </summary>
    static CageItemMetadata Item(string type, string id) { return AppSettingsManager.cachedSettings.cageItems[type][id]; }

    void OpenCageItems(int money, object ball = null)
    {
        // A null ball leaves cage_items out, so the game starts from its own defaults.
        BootHome(money, ball == null ? null : new Dictionary<string, object> { ["cage_items"] = new Dictionary<string, object> { ["Ball"] = ball } });
        Run("tap ShopButton", "tap CageItemsButton");
        Assert.Equal("CageItems", Screen());
    }

    [Fact]
    public void TheShopMenuShowsTheLineStoreWhenItsAdControlErredAndItsButtonsGoToEachList()
    {
        BootHome(0);
        // The test waits for the ad control answer first; only the Error result is covered, which
        // shows the menu with the extra store button.
        Assert.Equal(AdControllerRequest.Result.Error, AwaitAdControl(c => c.lineStore));
        Run("tap ShopButton");
        Assert.NotNull(Example.Host.FindActive("MenuWithLineStore"));
        Assert.Null(Example.Host.FindActive("Menu"));
        Run("tap LineStoreButton");
        Assert.Contains("OpenURL: " + AppSettingsManager.cachedSettings.lineStoreURL, EngineLoop.logs);
        Assert.Contains(EngineLoop.logs, l => l.Contains("LineStore"));
        // Each list's back button is the screen name plus BackButton, and it returns to Shop.
        foreach (var (button, screen) in new[] { ("CageItemsButton", "CageItems"), ("CageBackgroundsButton", "CageBackgrounds"), ("PurchasableItemsButton", "PurchasableItems") })
        {
            Run("tap " + button);
            Assert.Equal(screen, Screen());
            Run("tap " + screen + "BackButton");
            Assert.Equal("Shop", Screen());
        }
        Run("tap ShopBackButton");
        Assert.Equal("Home", Screen());
        Assert.Empty(EngineLoop.errors);
    }

    [Fact]
    public void BuyingR1SpendsItsPriceOnOKAndPlacesIt()
    {
        OpenCageItems(150);
        // Cells sit in grid order: DEFAULT at x 0, R1 at x 1.
        Assert.Equal(new[] { 0, 1 }, new[] { Cell("DEFAULT").x, Cell("R1").x });
        Assert.Equal("100 PP", Cell("R1").tagLabel.text);
        Run("tap CageItemsCell(Clone)", "wait 0.3", "tap OK Button", "wait 0.5");
        Assert.True(Cell("R1").checkedSprite.enabled);
        Assert.Equal("Frame_Red", Cell("R1").frameSprite.spriteName);
        // Quit writes game.json: 150 less R1's 100 leaves 50, and R1 is both placed and owned.
        Example.Host.Quit();
        Assert.Equal(50, Saved("countable_items", "money"));
        var ball = (IDictionary<string, object>)Saved("cage_items")["Ball"];
        Assert.Equal("R1", ball["current"]);
        Assert.Contains("R1", ((IEnumerable<object>)ball["owned_items"]).Cast<string>());
        Assert.Empty(EngineLoop.errors);
    }

    [Fact]
    public void TabsRebuildTheGridAndRedFrameTheChosenTab()
    {
        OpenCageItems(0);
        Run("tap TowerTab");
        Assert.Equal("Tower", Cell("DEFAULT").metadata.type);
        var frames = Active<CageItemsView>().Single().tabFrames;
        // The chosen tab, Tower, the second, is framed red; the others are orange.
        Assert.Equal(new[] { "tab_frame_orange", "tab_frame_red", "tab_frame_orange" }, frames.Select(f => f.spriteName));
        Assert.Contains("Sound: Switch Sound(Clone)", EngineLoop.logs);
    }

    [Fact]
    public void PlacedWinsOverLockedAndALockedCellShowsItsMessageAndSound()
    {
        OpenCageItems(150, new Dictionary<string, object> { ["current"] = "R1", ["owned_items"] = new[] { "DEFAULT", "R1" } });
        // Raising both locks to 3 and switching tabs away and back rebuilds the cells with the new
        // locks.
        Item("Ball", "R1").unlockLevel = 3;
        Item("Ball", "DEFAULT").unlockLevel = 3;
        Run("tap TowerTab", "tap BallTab");
        // The placed R1 shows checked and unlocked although level 1 is below its 3; DEFAULT shows
        // locked with its level tag.
        Assert.True(Cell("R1").checkedSprite.enabled);
        Assert.False(Cell("R1").lockedSprite.enabled);
        Assert.True(Cell("DEFAULT").lockedSprite.enabled);
        Assert.Equal("Lv. 3", Cell("DEFAULT").tagLabel.text);
        Click(Cell("DEFAULT"));
        Assert.Contains("Unlocks at level 3.", Texts());
        Assert.NotNull(Example.Host.FindActive("Locked Sound(Clone)"));
        // The locked tap leaves the placed ball unchanged.
        Assert.Equal("R1", DataFinder.Cached<ICageItemsData>().Ball().current);
    }

    [Fact]
    public void TheLevelIsCheckedAgainAtTapTime()
    {
        OpenCageItems(150);
        // The lock is set after the grid was built, yet it is still caught at tap time: no
        // confirmation and no charge.
        Item("Ball", "R1").unlockLevel = 2;
        Click(Cell("R1"));
        Assert.Contains("Unlocks at level 2.", Texts());
        Assert.Null(Example.Host.FindActive("ConfirmationDialog(Clone)"));
        Assert.Equal(150, Money());
    }

    [Fact]
    public void CancelSpendsNothingAndTooLittleMoneyOpensNoPurchase()
    {
        OpenCageItems(150);
        Run("tap CageItemsCell(Clone)", "wait 0.3", "tap Cancel Button", "wait 0.5");
        Assert.Equal(150, Money());
        Assert.False(DataFinder.Cached<ICageItemsData>().Ball().IsItemOwned("R1"));
        // 150 less 60 leaves 90, under R1's 100 PP, so the tap shows the message instead of a
        // confirmation.
        DataFinder.Cached<ICountableItemsData>().Money().Consume(60);
        Click(Cell("R1"));
        Assert.Contains("You do not have enough PP.", Texts());
        Assert.Null(Example.Host.FindActive("ConfirmationDialog(Clone)"));
    }

    [Fact]
    public void TheGardenIsLockedAtLevelOneAndBoughtAtLevelTwoSpendsItsPricePlacesItAndHomeLoadsItsTexture()
    {
        BootHome(150);
        Run("tap ShopButton", "tap CageBackgroundsButton");
        // Each row gives a name and a tag: the placed Cat Room has an empty tag, and Garden shows
        // its lock level.
        Assert.Equal(new[] { "Cat Room", "", "Garden", "Lv. 2" }, Texts());
        Run("tap CageBackgroundsRow(Clone)");
        Assert.Contains("Unlocks at level 2.", Texts());
        Assert.Null(Example.Host.FindActive("ConfirmationDialog(Clone)"));
        // Rebooted at level 2, Garden's tag turns into its price.
        BootHome(150, new Dictionary<string, object> { ["character"] = new Dictionary<string, object> { ["level"] = 2 } });
        Run("tap ShopButton", "tap CageBackgroundsButton");
        Assert.Equal(new[] { "Cat Room", "", "Garden", "50 PP" }, Texts());
        Run("tap CageBackgroundsRow(Clone)", "wait 0.3", "tap OK Button", "wait 0.5");
        // After buying, Garden's tag empties, Cat Room's reads Place, and 150 less 50 leaves 100.
        Assert.Equal(new[] { "Cat Room", "Place", "Garden", "" }, Texts());
        Assert.Equal(100, Saved("countable_items", "money"));
        Assert.Equal("Garden", ((IDictionary<string, object>)Saved("cage_items")["Background"])["current"]);
        Run("tap CageBackgroundsBackButton", "tap ShopBackButton");
        // Back on Home, the background texture is reloaded as Garden.
        Assert.Equal("Garden", CageBackground.finder.cached.uiTexture.mainTexture.name);
        Assert.Empty(EngineLoop.errors);
    }
}

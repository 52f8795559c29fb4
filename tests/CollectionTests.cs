// The collection, the character detail with its evolution requirements, and SNS sharing with its daily reward.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The collection is tested by booting to Home, opening the collection, and inspecting its cells,
/// the character detail and the share buttons. Normal is the unlocked cat on page one and Afro the
/// locked one on page two. Cell and Detail use Single, so they throw unless exactly one matching
/// active object exists.
/// </summary>
public class CollectionTests : ShopHarness
{
    static CharacterCollectionViewItem Cell(string id) { return Active<CharacterCollectionViewItem>().Single(c => c.character.id == id); }
    static CharacterDetailView Detail() { return Active<CharacterDetailView>().Single(); }

    void BootWithShareReward()
    {
        BootHome(0);
        // A failed request counts as on, so the share reward is offered. Waiting first means the
        // reward state is settled before the collection opens.
        Assert.Equal(AdControllerRequest.Result.Error, AwaitAdControl(c => c.snsReward));
        Run("tap CollectionButton");
        Click(Cell("Normal"));
    }

    [Fact]
    public void TheCollectionShowsNormalUnlockedAndAfroLockedAndOpensTheirDetails()
    {
        BootHome(0);
        Run("tap CollectionButton");
        Assert.Equal(new[] { "Normal" }, Texts());
        Assert.Equal("Normal_Idle1_1", Cell("Normal").characterSprite.spriteName);

        Click(Cell("Normal"));
        Assert.Equal("CharacterDetail", Screen());
        Assert.Contains(EngineLoop.logs, l => l.Contains("ItemClicked") && l.Contains("Normal"));
        var detail = Detail();
        Assert.Equal("Normal Cat", detail.hamsterNameLabel.text);
        Assert.Equal("An ordinary cat who loves to play.", detail.hamsterDescriptionLabel.text);
        Assert.True(detail.hamsterSprite.GetComponent<UISpriteAnimation>().enabled);
        var requirements = Active<NyankoEvolutionRequirementsView>().Single();
        Assert.Equal(new[] { "DEFAULT", "DEFAULT", "DEFAULT" }, new[] { requirements.ball.spriteName, requirements.tower.spriteName, requirements.litterbox.spriteName });
        var buttons = Active<SNSButton>();
        Assert.Equal(2, buttons.Length);
        Assert.All(buttons, b => Assert.Equal("1_Normal", b.texture.name));

        Run("tap DetailBackButton", "tap NextButton");
        Assert.Equal("CharacterCollection", Screen());
        // A locked cat's cell is drawn with the shadow shader.
        Assert.Equal("Custom/Shadow", Cell("Afro").characterSprite.atlas.spriteMaterial.shader.name);
        Click(Cell("Afro"));
        Assert.Equal("???", Detail().hamsterNameLabel.text);
        Assert.Equal("???", Detail().hamsterDescriptionLabel.text);
        Assert.False(Detail().shareLabel.enabled);
        Assert.Empty(Active<SNSButton>());
        Assert.Empty(EngineLoop.errors);
    }

    [Fact]
    public void RequirementsAboveTheCatsLevelShowInShadow()
    {
        BootHome(0);
        // The setting is changed before the collection opens, so the Afro detail built afterwards
        // reads the raised unlock level of 5.
        AppSettingsManager.cachedSettings.cageItems["Ball"]["R1"].unlockLevel = 5;
        Run("tap CollectionButton", "tap NextButton");
        Click(Cell("Afro"));
        var requirements = Active<NyankoEvolutionRequirementsView>().Single();
        Assert.Equal("R1", requirements.ball.spriteName);
        Assert.Equal("Custom/Shadow", requirements.ball.atlas.spriteMaterial.shader.name);
        // The tower requirement keeps the atlas that NyankoCageItemAtlases returns, unlike the
        // shadowed ball.
        Assert.Same(NyankoCageItemAtlases.GetTowerAtlas(), requirements.tower.atlas);
    }

    [Fact]
    public void PagesEndAtBothSidesAndThePageIsKeptUntilGoingHome()
    {
        BootHome(0);
        Run("tap CollectionButton");
        Assert.Null(Example.Host.FindActive("PreviousButton"));
        Run("tap NextButton");
        Assert.Equal(new[] { "???" }, Texts());
        Assert.Null(Example.Host.FindActive("NextButton"));
        Click(Cell("Afro"));
        Run("tap DetailBackButton");
        Assert.Equal(new[] { "???" }, Texts());
        Run("tap PreviousButton");
        Assert.Equal(new[] { "Normal" }, Texts());
        // Leaving through CollectionBackButton and reopening resets to page one. Going into a
        // detail and back, as above, keeps page two.
        Run("tap NextButton", "tap CollectionBackButton", "tap CollectionButton");
        Assert.Equal(new[] { "Normal" }, Texts());
    }

    [Fact]
    public void TwoSharesInADayGiveThreeBoostersOnce()
    {
        BootWithShareReward();
        Assert.NotNull(Example.Host.FindActive("SNSRewardLabel"));
        Run("tap TwitterButton", "wait 0.5");
        Assert.Contains("Thank you for sharing! You got boosters.", Texts());
        Assert.Equal(3, Saved("countable_items", "booster"));
        // A second share the same day shows only the plain thanks, and the booster count stays at
        // 3.
        Run("tap MessageDialog(Clone)", "wait 0.5", "tap FacebookButton", "wait 0.5");
        Assert.Contains("Thank you for sharing!", Texts());
        Assert.Equal(3, DataFinder.Cached<ICountableItemsData>().Booster().count);
        Assert.Contains(EngineLoop.logs, l => l.Contains("posted \"Look at my cat!\" with image 1_Normal"));
        Assert.Empty(EngineLoop.errors);
    }

    [Fact]
    public void TheDailyLimitResetsOnANewUtcDay()
    {
        BootWithShareReward();
        // A count of 1 stamped a day earlier, as an invariant-culture string, is treated as a past
        // day's limit, so this tap pays again.
        PlayerPrefs.SetInt("snsSharingCount", 1);
        PlayerPrefs.SetString("lastSNSSharingTime", DateTime.UtcNow.AddDays(-1).ToString(System.Globalization.CultureInfo.InvariantCulture));
        Run("tap TwitterButton");
        Assert.Equal(3, Saved("countable_items", "booster"));
    }
}

/*
 * Plays the menu through the typed commands in Play and checks which named objects GameObject.Find
 * reports at given moments. Each test begins with Play.Start, which resets the engine, clears
 * PlayerPrefs and saves only the keys passed to it. Waits bracket each expected delay, so a change
 * is seen on one side and not the other.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void SplashOpensTheMenuAfterTwoSeconds()
    {
        Start();
        // At 1.9 s the splash is still up; the 0.2 s that follows puts the clock at 2.1 s, past
        // the switch.
        Do("wait 1.9");
        Assert.True(Shown("splash"));
        Do("wait 0.2");
        Assert.True(Shown("start"));
        Assert.False(Shown("splash"));
    }

    [Fact]
    public void StartPanelHidesTheMenuButtonsUntilClosed()
    {
        Start();
        // The 2.1 s wait gets past the splash before the start button can be clicked.
        Do("wait 2.1", "click start");
        Assert.True(Shown("play"));
        // None of the three menu buttons may be found while the panel is open.
        Assert.False(Shown("start") || Shown("achive") || Shown("more"));
        Do("click startBack");
        Assert.False(Shown("startUI"));
        Assert.True(Shown("start") && Shown("achive") && Shown("more"));
    }

    [Fact]
    public void PlayStartsTheRoundOneSecondLater()
    {
        Start();
        // Do returns the console output of all four commands, so the start sound must already be
        // printed 0.9 s after play, while GameManager is still absent.
        Assert.Contains("[sound] start", Do("wait 2.1", "click start", "click play", "wait 0.9"));
        Assert.False(Shown("GameManager"));
        Do("wait 0.2");
        Assert.True(Shown("GameManager"));
    }

    [Fact]
    public void EachSavedKeyUnlocksItsAchievementRow()
    {
        // dance and cake are saved; count and complete are not.
        Start(("dance", 1), ("cake", 3));
        Do("wait 2.1", "click achive");
        foreach (var (row, open) in new[] { ("dance", true), ("count", false), ("complete", false), ("cake", true) })
        {
            Transform r = GameObject.Find(row).transform;
            // A row counts as unlocked when the third child of its first child is inactive and
            // child 3's Image has the colour (0, 255, 55, 255).
            Assert.Equal(!open, r.GetChild(0).GetChild(2).gameObject.activeSelf);
            Assert.Equal(open, r.GetChild(3).GetComponent<Image>().color == new Color32(0, 255, 55, 255));
        }
    }

    [Fact]
    public void SettingsShowTheStorePrice()
    {
        Start();
        Do("wait 2.1", "click more");
        Assert.Equal("$0.99", Text("price"));
    }

    [Fact]
    public void BuyNoAdsSavesTheKeyOnlyWhenPaidAndTheAdsGoNextStart()
    {
        Start();
        Do("wait 2.1", "click more", "click buy");
        Assert.False(PlayerPrefs.HasKey("noads"));
        Store.paid = true;
        Do("click buy");
        Assert.True(PlayerPrefs.HasKey("noads"));
        // Restarting through Engine.Reset and Host.Start, instead of Play.Start, keeps
        // PlayerPrefs, so the saved noads key survives.
        Engine.Reset();
        Host.Start();
        Do("wait 0.1");
        Assert.False(Shown("promoads"));
    }

    [Fact]
    public void EscapeTogglesTheExitDialogAndYesQuits()
    {
        Start();
        Do("wait 2.1", "key escape");
        Assert.True(Shown("exitUI"));
        Do("key escape");
        Assert.False(Shown("exitUI"));
        // The third escape opens the dialog again before yes is clicked.
        Do("key escape", "click yes");
        Assert.True(Engine.quit);
    }
}

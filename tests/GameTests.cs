/*
 * Plays whole rounds through Play's scripted steps (clicks, key presses and waits in seconds) and
 * checks the panels shown, the texts, the fields of GameManager.game, saved PlayerPrefs, and the
 * "[sound]" and "[url]" lines that Do returns. Every test starts with Round, some given key and
 * value pairs first. Later steps rely on the time that earlier waits have already passed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GameTests
{
    [Fact]
    public void SoundToggleMutesEverySoundAcrossScenes()
    {
        Round();
        // After one click on soundBtn, no sound may print through the escape, quit and start steps
        // that follow.
        Assert.DoesNotContain("[sound]", Do("click soundBtn", "key escape", "click quit", "wait 1.1", "click start"));
        Do("click play", "wait 1.1");
        Assert.True(GameObject.Find("soundBtn").GetComponent<Toggle>().isOn);
        // A second click turns the toggle off again, so a click sound must print.
        Assert.Contains("[sound] click", Do("click soundBtn", "click pause"));
    }

    [Fact]
    public void PauseShowsThePanelAndStopsTheClockUntilResumed()
    {
        Round();
        Do("click pause");
        Assert.True(Shown("pauseUI"));
        Assert.False(GameManager.game.timetick);
        Do("click resume");
        Assert.False(Shown("pauseUI"));
        Assert.True(GameManager.game.timetick);
    }

    [Fact]
    public void EscapeOpensTheExitDialogOnlyWithNoPanelOpenAndQuitGoesToTheMenu()
    {
        Round();
        Do("key escape");
        Assert.True(Shown("exitUI"));
        Do("key escape");
        Assert.False(Shown("exitUI"));
        // The menu comes between 0.9 and 1.1 seconds after quit. The GameManager still shows at
        // 0.9, and start shows by 1.1.
        Do("key escape", "click quit", "wait 0.9");
        Assert.True(Shown("GameManager"));
        Do("wait 0.2");
        Assert.True(Shown("start"));
        Round();
        Do("click nails", "key escape");
        Assert.False(Shown("exitUI"));
    }

    [Fact]
    public void EachClearAddsDscoreOverTheSecondsTakenAndDisablesItsButton()
    {
        Round();
        Photo();
        int score = GameManager.game.score;
        // The range runs from 833, which is 1000 divided by 1.2 and cast to int, up to 1000.
        Assert.InRange(score, (int)(1000 / 1.2f), 1000);
        Assert.Equal(score.ToString(), Text("score"));
        Assert.Contains("photo off", Do("show itemPanel"));
        Assert.True(Shown("done"));
        Do("click close");
        Fire();
        Assert.True(GameManager.game.score > score);
    }

    [Fact]
    public void AllSevenClearedWinsTwoSecondsAfterTheLastClose()
    {
        Round(("best", 1));
        AllTasks();
        // At 1.9 seconds the win screen is not up. The next 0.2 passes the two-second mark, so the
        // win sound prints.
        Do("wait 1.9");
        Assert.False(Shown("winUI"));
        Assert.Contains("[sound] win", Do("wait 0.2"));
        string points = GameManager.game.score.ToString();
        Assert.Equal("Points: " + points, Text("points"));
        Assert.Equal("Best Points: " + points, Text("best"));
        Assert.Equal(GameManager.game.score, PlayerPrefs.GetInt("best"));
        Assert.True(PlayerPrefs.HasKey("complete"));
    }

    [Fact]
    public void TheBestScoreKeepsTheHigherSavedOne()
    {
        // A saved best that this round does not beat must stay both on screen and in PlayerPrefs.
        Round(("best", 1000000));
        AllTasks();
        Do("wait 2.1");
        Assert.Equal("Best Points: 1000000", Text("best"));
        Assert.Equal(1000000, PlayerPrefs.GetInt("best"));
    }

    [Fact]
    public void EndScreenButtonsOpenTheStorePages()
    {
        Round();
        AllTasks();
        Do("wait 2.1");
        string urls = Do("click more", "click rate");
        Assert.Contains("[url] https://store.example/dev?id=developer", urls);
        Assert.Contains("[url] https://store.example/apps/details?id=com.example.newyearparty", urls);
    }
}

/*
 * Checks how a round ends, from its start through Round, which passes the splash, presses play and
 * waits 1.1 s into the round. Time is moved on only by wait commands, so the timings below are
 * exact offsets from the round start or from the catch.
 */
using UnityEngine;
using Xunit;
using static Play;

public class RoundEndTests
{
    [Fact]
    public void TheBossCatchesHerWithAPanelOpen()
    {
        Round();
        // WaitForTheBoss opens the nails panel and steps 0.02 s at a time until nailUI is gone.
        WaitForTheBoss();
        Assert.Contains("nails off", Do("show itemPanel"));
        Assert.True(GameManager.game.GirlAnimate.anim.GetBool("caught"));
        // The game over must come between 3.9 s and 4.1 s after the catch.
        Do("wait 3.9");
        Assert.False(Shown("overUI"));
        Assert.Contains("[sound] over", Do("wait 0.2"));
        Assert.Equal("Sarah has been caught by her boss!", Text("message"));
        Assert.Equal("You scored: 0", Text("points"));
        Assert.Equal("Best Score: 0", Text("best"));
    }

    [Fact]
    public void TheClockRunningOutEndsTheRound()
    {
        Round();
        // After 89 s the clock reads 0, but over stays false until a further second has passed.
        Do("wait 89");
        Assert.Equal("0", Text("clock"));
        Assert.False(GameManager.game.over);
        Do("wait 1", "wait 4");
        Assert.Equal("Sarah can't complete all missions on time!", Text("message"));
    }

    [Fact]
    public void AnAdShowsOnTheThirdGameOverAndEverySecondAfterUnlessNoAdsIsSaved()
    {
        Round();
        // Later rounds start through clicks, not Round, so nothing is reset and the game-over
        // count runs on to 5.
        for (int n = 1; n <= 5; n++)
        {
            Assert.Equal(n == 3 || n == 5, Caught().Contains("[ad]"));
            Do("click home", "wait 1.1", "click start", "click play", "wait 1.1");
        }
        // Round deletes all keys and then saves only noads, so the ad counting starts again.
        Round(("noads", 1));
        for (int n = 1; n <= 3; n++)
        {
            Assert.DoesNotContain("[ad]", Caught());
            Do("click home", "wait 1.1", "click start", "click play", "wait 1.1");
        }
    }

    [Fact]
    public void PauseStopsTheClockAndTheBoss()
    {
        Round();
        Do("wait 8", "click pause");
        string clock = Text("clock");
        float x = BossX();
        Do("wait 20");
        Assert.Equal(clock, Text("clock"));
        // The position is compared exactly, so the boss may not move at all while the game is
        // paused.
        Assert.Equal(x, BossX());
        Do("click resume", "wait 20");
        Assert.NotEqual(clock, Text("clock"));
        Assert.NotEqual(x, BossX());
    }

    [Fact]
    public void NoCatchWhileNoPanelIsOpen()
    {
        Round();
        // The search starts at 6, the x that AllTasks treats as the boss's start. The 800 steps of
        // 0.02 s cover 16 s, and the closest point he reaches must be exactly -3.5.
        float nearest = 6;
        for (int i = 0; i < 800; i++)
        {
            Do("wait 0.02");
            nearest = System.Math.Min(nearest, BossX());
        }
        Assert.Equal(-3.5f, nearest);
        Assert.False(GameManager.game.GirlAnimate.anim.GetBool("caught"));
        Assert.False(Shown("overUI"));
    }

    [Fact]
    public void TheDanceAchievementNeedsTheBossInItsWindowAtTheClear()
    {
        Round();
        Do("click dance");
        for (int i = 0; i < 4; i++)
        {
            Do("click " + Arrow());
        }
        // This ends the first run, as the Dance helper does.
        Do("wait 2.6");
        // The check comes 3.5 s after the last press, when he has walked on to about -2.
        while (BossX() > 1.5f)
        {
            // Stepping 0.02 s at a time stops the wait as soon as he passes x 1.5.
            Do("wait 0.02");
        }
        for (int i = 0; i < 4; i++)
        {
            Do("click " + Arrow());
        }
        // The 3.6 s covers the 3.5 s check.
        Do("wait 3.6");
        Assert.True(Shown("achive"));
        Assert.True(PlayerPrefs.HasKey("dance"));
    }
}

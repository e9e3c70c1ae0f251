/*
 * Plays each task through the Play helpers and checks its clear: the clear object, the mission
 * flag, dumps from show commands and saved achievement keys. Several tests repeat an input after
 * the clear and expect no second clear sound; others check that wrong inputs change nothing.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class TaskTests
{
    /// <summary>
    /// Counts the lines that contain part, not how many times it occurs, so a line that holds it
    /// twice counts once.
    /// </summary>
    static int Count(string text, string part) { return text.Split('\n').Count(l => l.Contains(part)); }

    [Fact]
    public void NailsClearAfterTwoCoatsOnTenNails()
    {
        Round();
        Nails();
        Assert.True(Shown("clear"));
        // Ten lines of the hands dump must mention nail2.
        Assert.Equal(10, Count(Do("show hands"), "nail2"));
        Assert.True(GameManager.game.mission[0]);
        // Another coat after the clear must not play the clear sound again.
        Assert.DoesNotContain("[sound] clear", Do("click polish", "wait 0.6"));
    }

    [Fact]
    public void CakeClearsWhenAllFourPlatesAreEmpty()
    {
        Round();
        Cake();
        Assert.True(Shown("clear"));
        Assert.Equal("0", Text("left"));
        Assert.DoesNotContain("[sound] clear", Do("click slice", "wait 0.6"));
        // Starting from no saved key, one clear brings eat to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("eat"));
        Assert.False(Shown("achive"));
    }

    [Fact]
    public void CakeAchievementComesOnTheClearAfterThreeCounted()
    {
        // eat starts at 2, so this clear brings it to 3 but saves no cake key. Only the next
        // round, which starts with 3 already counted, earns the achievement.
        Round(("eat", 2));
        Cake();
        // The 0.5 s wait gives the achievement time to show.
        Do("wait 0.5");
        Assert.Equal(3, PlayerPrefs.GetInt("eat"));
        Assert.False(PlayerPrefs.HasKey("cake"));
        Round(("eat", 3));
        Cake();
        Do("wait 0.5");
        Assert.True(Shown("achive"));
        Assert.Equal(3, PlayerPrefs.GetInt("cake"));
    }

    [Fact]
    public void DecorateClearsWithBlueGreenRedYellowBoards()
    {
        Round();
        // Deco brushes the pots in this order onto boards p1 to p4.
        Deco("c2", "c3", "c1", "c4");
        Assert.True(Shown("clear"));
        Assert.Contains("board1 #6DBCFF", Do("show boards"));
    }

    [Fact]
    public void BoardsInTheWrongColoursDontClear()
    {
        Round();
        // Brushing c1 onto the first board gives it #FF3131 and no clear.
        Deco("c1", "c2", "c3", "c4");
        Assert.Contains("board1 #FF3131", Do("show boards"));
        Assert.False(Shown("clear"));
    }

    [Fact]
    public void PhotoClearsAfterTheGreetingIsSent()
    {
        Round();
        // The text is typed correctly, then without its final '!', before the last correct entry
        // that follows.
        Do("click photo", "click next1", "click next2", "type greeting Happy New Year All!", "type greeting Happy New Year All");
        // Sending must print exactly one clear sound line.
        Assert.Equal(1, Count(Do("type greeting Happy New Year All!", "click send", "wait 1.1"), "[sound] clear"));
        Assert.True(Shown("sent"));
        Assert.True(Shown("clear"));
    }

    [Fact]
    public void SendShowsOnlyForAnAcceptedSpelling()
    {
        Round();
        // With capitals but no final '!', send stays hidden; in all lower case with the '!', it
        // shows.
        Do("click photo", "click next1", "click next2", "type greeting Happy New Year all");
        Assert.False(Shown("send"));
        Do("type greeting happy new year all!");
        Assert.True(Shown("send"));
    }

    [Fact]
    public void DanceClearsWhenTheBarIsFull()
    {
        Round();
        Dance();
        Assert.True(Shown("fireworks"));
        Assert.True(Shown("clear"));
        // A plain dance clear saves no dance key. RoundEndTests shows the case that does save one.
        Assert.False(PlayerPrefs.HasKey("dance"));
    }

    [Fact]
    public void AWrongArrowDoesNothing()
    {
        Round();
        Do("click dance");
        // Picks the first of the four directions that differs from the name of the lane's first
        // child.
        string wrong = new[] { "up", "down", "left", "right" }.First(a => a != Arrow());
        Assert.DoesNotContain("[sound] pop", Do("click " + wrong, "click " + wrong, "click " + wrong, "click " + wrong));
        Assert.True(Shown("buttons"));
    }

    [Fact]
    public void FireworksClearCountingDownAndFastEnoughForTheAchievement()
    {
        Round();
        // Fire clicks the rockets from 10 down to 1.
        Fire();
        Assert.True(Shown("clear"));
        Do("wait 0.5");
        Assert.True(Shown("achive"));
        Assert.True(PlayerPrefs.HasKey("count"));
    }

    [Fact]
    public void AWrongRocketDoesNothing()
    {
        Round();
        // Clicking rocket5 first fires nothing: the rocket stays and the target still shows n10.
        Assert.DoesNotContain("[sound] fire", Do("click fire", "click rocket5"));
        Assert.True(Shown("rocket5"));
        Assert.Contains("number n10", Do("show target"));
    }

    [Fact]
    public void PourClearsWhenEveryGlassIsFull()
    {
        Round();
        Pour();
        Assert.True(Shown("clear"));
        Assert.DoesNotContain("fill", Do("show glasses"));
    }

    [Fact]
    public void LettingGoEarlyStopsThePourShortOfFull()
    {
        Round();
        // A third argument of 1, where Pour uses 2, lets go of the bottle sooner.
        Do("click pour", "drag bottle1 glass1 1");
        Assert.False(Shown("stream"));
        string level = Do("show glass1");
        Do("wait 2");
        // The level is unchanged 2 s later, and the glass still reads as not full.
        Assert.Equal(level, Do("show glass1"));
        Assert.Contains("liquid fill", level);
    }
}

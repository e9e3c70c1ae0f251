using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the host's scenes from typed commands, as a player does, and returns what they print.
static class Play
{
    // A new start from the splash, with these keys saved by earlier runs.
    public static void Start(params (string key, int value)[] saved)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in saved)
        {
            PlayerPrefs.SetInt(key, value);
        }
        sound.mute = false;
        Store.paid = false;
        Host.Start();
    }

    public static void Round(params (string key, int value)[] saved)
    {
        Start(saved);
        Do("wait 2.1", "click start", "click play", "wait 1.1");
    }

    // A task panel open until the boss comes and closes it.
    public static void WaitForTheBoss()
    {
        Do("click nails");
        while (Shown("nailUI"))
        {
            Do("wait 0.02");
        }
    }

    // What the game over, 4 s after the catch, prints.
    public static string Caught()
    {
        WaitForTheBoss();
        return Do("wait 4.1");
    }

    public static string Do(params string[] lines)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in lines)
            {
                Host.Do(line);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.DoesNotContain("error:", output.ToString());
        return output.ToString();
    }

    public static bool Shown(string name) { return GameObject.Find(name); }

    public static string Text(string name) { return GameObject.Find(name).GetComponent<TMPro.TextMeshProUGUI>().text; }

    public static string Arrow() { return GameObject.Find("lane").transform.GetChild(0).name; }

    // Each task played to its clear; its panel stays open.
    public static void Nails()
    {
        Do("click nails");
        for (int i = 1; i <= 10; i++)
        {
            Do("drag polish nail" + i, "click polish", "click polish");
        }
        Do("wait 0.6");
    }

    public static void Cake()
    {
        Do("click cake", "click cookie1", "click cookie2", "click cookie3", "click cookie4", "click cookie5", "click cookie6");
        for (int i = 0; i < 6; i++)
        {
            Do("click slice", "click chicken", "click skewer");
        }
        Do("wait 0.6");
    }

    public static void Deco(params string[] pots)
    {
        Do("click deco");
        for (int i = 0; i < 4; i++)
        {
            Do("drag brush " + pots[i], "drag brush p" + (i + 1));
        }
        Do("wait 0.6");
    }

    public static void Photo()
    {
        Do("click photo", "click next1", "click next2", "type greeting Happy New Year All!", "click send", "wait 1.1");
    }

    public static void Dance()
    {
        Do("click dance");
        for (int run = 0; run < 2; run++)
        {
            for (int i = 0; i < 4; i++)
            {
                Do("click " + Arrow());
            }
            Do("wait 2.6");
        }
        Do("wait 0.6");
    }

    public static void Fire()
    {
        Do("click fire");
        for (int i = 10; i >= 1; i--)
        {
            Do("click rocket" + i);
        }
        Do("wait 0.6");
    }

    public static void Pour()
    {
        Do("click pour", "drag bottle1 glass1 2", "drag bottle2 glass2 2", "drag bottle3 glass3 2", "wait 0.6");
    }

    public static float BossX() { return GameObject.Find("Boss").transform.position.x; }

    // All seven cleared, each panel closed; the win screen follows 2 s after the last close. A task
    // starts only while the boss is back at his start, more than a task's time from the desk.
    public static void AllTasks()
    {
        foreach (Action task in new Action[] { Nails, Cake, () => Deco("c2", "c3", "c1", "c4"), Photo, Dance, Fire, Pour })
        {
            while (BossX() < 6)
            {
                Do("wait 0.1");
            }
            task();
            Do("click close");
        }
    }
}

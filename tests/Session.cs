// A game started as a person starts it, with its own prefs file, what it prints captured, and a
// check after each step that the game logged no exception.
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

public class Session
{
    public readonly string prefs;
    readonly StringWriter output = new StringWriter();
    readonly StringWriter log = new StringWriter();
    public readonly Game game;

    public Session(string prefs = null, int seed = 1)
    {
        this.prefs = prefs ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        Environment.SetEnvironmentVariable("PREFS", this.prefs);
        Console.SetOut(output);
        Console.SetError(log);
        UnityEngine.Random.seed = seed;
        game = Game.Start();
        Check();
    }

    /// <summary>What the game printed so far (the Android side's calls, opened links).</summary>
    public string Printed { get { return output.ToString(); } }

    public Session Tap(string name, int times = 1)
    {
        for (int i = 0; i < times; i++)
            Assert.True(game.Tap(name), "nothing to tap named " + name);
        return Check();
    }

    public Session Wait(float seconds)
    {
        game.Wait(seconds);
        return Check();
    }

    /// <summary>Runs game time in small steps until the condition holds; fails past max seconds.</summary>
    public Session Until(Func<bool> condition, float max)
    {
        for (float waited = 0; !condition(); waited += 0.1f)
        {
            Assert.True(waited < max, "still waiting after " + max + " seconds");
            Wait(0.1f);
        }
        return this;
    }

    public string Look()
    {
        return game.Look();
    }

    /// <summary>The text or sprite that look shows for that object.</summary>
    public string Shown(string path)
    {
        foreach (string line in Look().Split('\n'))
        {
            int colon = line.IndexOf(": ");
            string name = colon < 0 ? line : line.Substring(0, colon).Replace(" [tap]", string.Empty);
            if (colon >= 0 && (name == path || name.EndsWith("/" + path)))
                return line.Substring(colon + 2).TrimEnd('\r');
        }
        return null;
    }

    public bool Visible(string path)
    {
        return Engine.Find(path) != null;
    }

    /// <summary>Setting up: as if so many more had been sent out by taps.</summary>
    public Session Fund(long amount)
    {
        Factory.ManualCount += amount;
        return this;
    }

    Session Check()
    {
        Assert.DoesNotContain("exception:", log.ToString());
        return this;
    }
}

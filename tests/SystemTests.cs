/*
 * UI tests for the system tab, each driving a chained Session of taps, funding and waits and then
 * asserting on shown text, visibility or the sound log. Each Fact returns early when Fresh.Outside
 * reports true, and Sound hands over to SoundStaysOff through Fresh.Run once the game has quit.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The system tab: statistics, my items and the sound switch.</summary>
public class SystemTests
{
    [Fact]
    public void Statistics()
    {
        if (Fresh.Outside(this))
            return;
        DateTime first = DateTime.Now;
        Session s = new Session().Tap("house", 3).Fund(1000).Tap("store_tab").Tap("5号电池").Tap("buy").Tap("game_tab");
        s.Fund(100).Tap("lightning").Tap("buy").Fund(10000).Tap("level2/add").Tap("buy");
        // Both waits, with a limit of 400 each, let the pest and eater counters settle before the
        // system tab is read, so the eaten and zapped figures are final.
        s.Until(() => Stat.autoFuck == 1, 400).Until(() => Factory.EatCost > 0, 400).Tap("system_tab");
        Assert.Equal(string.Format("{0:N0}人", Factory.Total + 1000 + 100 + 100 + Factory.EatCost), s.Shown("stats/total"));
        Assert.Equal(string.Format("{0:N0}人", Stat.maxPeople), s.Shown("stats/max"));
        Assert.True(Stat.maxPeople >= 10000);
        // The shown birth time must fall between one second before the session started and now.
        Assert.InRange(DateTime.Parse(s.Shown("stats/birth")), first.AddSeconds(-1), DateTime.Now);
        // 11,103 matches the 11,100 funded in total plus the three house taps.
        Assert.Equal("11,103人", s.Shown("stats/clickTotal"));
        Assert.Equal("3次", s.Shown("stats/clicks"));
        Assert.Equal("2人", s.Shown("stats/pests"));
        Assert.Equal("1次", s.Shown("stats/zapped"));
        Assert.Equal(string.Format("{0:N0}人", Factory.EatCost), s.Shown("stats/eaten"));
    }

    [Fact]
    public void MyItems()
    {
        if (Fresh.Outside(this))
            return;
        Session s = new Session().Fund(1000).Tap("store_tab").Tap("5号电池").Tap("buy").Tap("system_tab");
        // The single child shows the one item bought is the only entry listed.
        Assert.Equal(1, Engine.Find("system/items").transform.childCount);
        Assert.Equal("40025", s.Shown("items/5号电池/icon"));
        Assert.False(s.Visible("items/5号电池/lock") || s.Visible("items/5号电池/new"));
        s.Tap("5号电池");
        Assert.Equal("5号电池", s.Shown("message/title"));
        Assert.Equal("最多可存3次电击", s.Shown("message/clue"));
    }

    [Fact]
    public void Sound()
    {
        if (Fresh.Outside(this))
            return;
        Session s = new Session().Tap("house");
        Assert.EndsWith("sounds: common, click", s.Look().Trim());
        s.Fund(10000).Tap("level2/add").Tap("buy").Until(() => Eater.visiual, 400);
        Assert.EndsWith("sounds: eat", s.Look().Trim());
        s.Tap("pest");
        Assert.Contains("fuck", s.Look());
        // The 2.5-second wait lets the pest sound end, so the log drops back to common.
        s.Wait(2.5f);
        Assert.EndsWith("sounds: common", s.Look().Trim());
        s.Tap("system_tab").Tap("sound").Wait(0.1f);
        Assert.EndsWith("sounds:", s.Look().Trim());
        Assert.Equal("60100_2", s.Shown("sound"));
        // The game is quit before Fresh.Run starts the follow-up check.
        s.game.Quit();
        Fresh.Run(GetType(), nameof(SoundStaysOff));
    }

    internal void SoundStaysOff()
    {
        // The session is built from the PREFS variable, so sounds must still be off and the icon
        // unchanged.
        Session s = new Session(Environment.GetEnvironmentVariable("PREFS")).Tap("house");
        Assert.EndsWith("sounds:", s.Look().Trim());
        Assert.Equal("60100_2", s.Tap("system_tab").Shown("sound"));
    }
}

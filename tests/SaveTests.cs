/*
 * Checks that quitting saves the game and that a fresh game on the same prefs file gets everything
 * back. SaveAndRestore plays a stage, a pest, store buys and a WeChat share under a Shanghai TZ,
 * then quits. It writes the total, eat cost, tutorial step and store list into SAVED and runs
 * Restored in a new game. TZ is put back in finally.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Pausing the app saves everything; the next start has it all back.</summary>
public class SaveTests
{
    [Fact]
    public void SaveAndRestore()
    {
        if (Fresh.Outside(this))
            return;
        // A zone east of UTC: the share time saved as UTC has to come back as local time.
        string zone = Environment.GetEnvironmentVariable("TZ");
        // ClearCachedData makes TimeZoneInfo read TZ again; Shanghai is UTC+8, so a UTC time read
        // back as local would be off by eight hours.
        Environment.SetEnvironmentVariable("TZ", "Asia/Shanghai");
        TimeZoneInfo.ClearCachedData();
        try
        {
            Session s = new Session().Tap("house", 15).Tap("level1/add").Tap("buy").Fund(10100).Tap("level2/add").Tap("buy");
            s.Until(() => Factory.EatCost > 0, 400).Tap("pest").Wait(2);
            s.Fund(1100).Tap("store_tab").Tap("5号电池").Tap("buy").Tap("zap").Tap("buy").Tap("buy_dialog/close");
            s.Tap("game_tab").Tap("share").Tap("send").Tap("message/close");
            // The share's reward of 5 plus the one charge bought with zap makes 6.
            Assert.Equal(6, Toy.count);
            s.game.Quit();
            // The fields are split on commas, so the store list is joined with spaces to stay one
            // field.
            Environment.SetEnvironmentVariable("SAVED", string.Join(",", Factory.Total, Factory.EatCost, NewBie.step, string.Join(" ", StoreUI.list)));
            Fresh.Run(GetType(), nameof(Restored));
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }
    }

    internal void Restored()
    {
        string[] saved = Environment.GetEnvironmentVariable("SAVED").Split(',');
        Session s = new Session(Environment.GetEnvironmentVariable("PREFS"));
        Assert.Equal("锄头X1", s.Shown("level1/name"));
        Assert.Equal("扁担X1", s.Shown("level2/name"));
        // Up to 2 more workers may be made while the restored game starts.
        Assert.InRange(Factory.Total, long.Parse(saved[0]), long.Parse(saved[0]) + 2);
        Assert.Equal(long.Parse(saved[1]), Factory.EatCost);
        Assert.Equal(int.Parse(saved[2]), NewBie.step);
        Assert.Equal("X6", s.Shown("lightning/amount"));
        // The three-hour share cooldown still shows 2 or 3 hours left, which holds only if the
        // saved time comes back as local time.
        Assert.Matches(@"^[23]:\d\d:\d\d$", s.Shown("share/desc"));
        // Within the cooldown a share only thanks.
        Assert.Equal("分享成功！", s.Tap("share").Tap("send").Shown("message/clue"));
        s.Tap("message/close");
        Assert.Equal(saved[3], string.Join(" ", StoreUI.list));
        s.Tap("system_tab");
        // The 15 house taps and the one pest come back in the stats.
        Assert.Equal("15次", s.Shown("stats/clicks"));
        Assert.Equal("1人", s.Shown("stats/pests"));
        Assert.Equal(Factory.EatCost.ToString(), s.Shown("pest1/Label"));
        Assert.Equal("40025", s.Shown("items/5号电池/icon"));
    }
}

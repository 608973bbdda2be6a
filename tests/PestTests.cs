/*
 * Tests the pest that bites into the workers: the visits that move the tutorial on, the share of
 * the total each kind takes, and the recent pests list on the system tab. Each test reruns itself
 * in a fresh game through Fresh.Outside. It then builds workers with taps, Fund and stage buys,
 * and moves game time forward with Until or Wait. Along the way it reads the game's statics Eater,
 * Factory, Stat, NewBie and LastFuck.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The pest, the bite share by kind, and the recent pests.</summary>
public class PestTests
{
    [Fact]
    public void Pest()
    {
        if (Fresh.Outside(this))
            return;
        // Fifteen house taps pay for stage 1's first buy and Fund(10000) covers stage 2; after
        // both buys the tutorial is at step 2.
        Session s = new Session().Tap("house", 15).Tap("level1/add").Tap("buy").Fund(10000).Tap("level2/add").Tap("buy");
        Assert.Equal(2, NewBie.step);
        for (int visit = 1; visit <= 3; visit++)
        {
            // Each visit may take up to 400 seconds of game time to arrive.
            s.Until(() => Eater.visiual, 400);
            Assert.Equal(3, NewBie.step);
            if (visit == 1)
            {
                // The first visit is left to bite: once EatCost turns positive, the flag shows,
                // the pest's label starts with a minus, and the bite is counted under kind 0.
                s.Until(() => Factory.EatCost > 0, 60);
                Assert.True(s.Visible("eatFlag"));
                Assert.StartsWith("-", s.Shown("pest/Hp(Clone)"));
                Assert.Equal(Factory.EatCost, Stat.eats[0]);
            }
            // Tapping drives the pest off: manulFuck rises by one per visit and the label turns to
            // +5 within 2 seconds.
            s.Tap("pest");
            Assert.Equal(visit, Stat.manulFuck);
            s.Until(() => s.Shown("pest/Hp(Clone)") == "+5", 2);
            Assert.False(s.Visible("eatFlag"));
            s.Until(() => !Eater.visiual, 5);
        }
        Assert.Equal(4, NewBie.step);

        // At 100 taps the tabs' arrow shows; the store then points at 豪宅; tapping it ends the tutorial.
        s.Tap("house", 85);
        // The 15 earlier taps plus these 85 make the 100 that show the arrow.
        Assert.True(s.Visible("tabs/arrow3"));
        s.Tap("store_tab").Wait(0.1f);
        Assert.False(s.Visible("tabs/arrow3"));
        Assert.True(s.Visible("豪宅/arrow"));
        s.Tap("豪宅");
        Assert.False(s.Visible("豪宅/arrow") || s.Visible("tabs/arrow3") || s.Visible("arrow0"));
        Assert.Equal(7, PlayerPrefs.GetInt("newbie", 0));
    }

    [Fact]
    public void BiteShareByKind()
    {
        if (Fresh.Outside(this))
            return;
        Session s = new Session().Fund(1000000);
        for (int level = 1; level <= 5; level++)
            s.Tap("level" + level + "/add").Tap("buy");
        // Shares are per thousand of the total taken before the step; for example, with a total of
        // 100000, a kind 1 bite must fall within 1800 ± 100.
        int[] shares = { 12, 18, 25 };
        bool[] seen = new bool[3];
        // Loops until kinds 0, 1 and 2 have each bitten at least once, checking each bite against
        // its share on every 0.1-second step.
        while (Array.IndexOf(seen, false) >= 0)
        {
            long total = Factory.Total;
            long[] eats = (long[])Stat.eats.Clone();
            s.Wait(0.1f);
            // Caps the loop at 3000 seconds of game time, so a kind that never comes fails the
            // test instead of hanging it.
            Assert.True(Time.time < 3000, "not every kind came");
            for (int kind = 0; kind < 5; kind++)
            {
                long bite = Stat.eats[kind] - eats[kind];
                if (bite == 0)
                    continue;
                Assert.InRange(bite, total * shares[kind] / 1000 - 100, total * shares[kind] / 1000 + 100);
                seen[kind] = true;
            }
        }
    }

    [Fact]
    public void RecentPests()
    {
        if (Fresh.Outside(this))
            return;
        // Fund(11100) lets stage 2 be bought without taps; the wait ends when the first bite
        // lands.
        Session s = new Session().Fund(11100).Tap("level2/add").Tap("buy").Until(() => Factory.EatCost > 0, 400);
        s.Until(() => !Eater.visiual, 100).Tap("system_tab");
        Assert.Equal("30010_1", s.Shown("pest1/icon"));
        Assert.Matches(@"^\d\d/\d\d \d\d:\d\d / $", s.Shown("pest1/time"));
        Assert.Equal(Factory.EatCost.ToString(), s.Shown("pest1/Label"));
        // This pest was not driven off by a charge, so its auto mark stays hidden.
        Assert.False(s.Visible("pest1/auto"));
        Assert.False(s.Visible("pest2"));
        s.Tap("pest1");
        Assert.Equal("智叟A型", s.Shown("message/title"));
        Assert.Equal("街霸玩多了！(最多驱赶当前儿孙的12%)", s.Shown("message/clue"));
    }

    [Fact]
    public void RecentPestsKeepFourAndShortenNumbers()
    {
        if (Fresh.Outside(this))
            return;
        Session s = new Session().Tap("system_tab");
        // Six entries go into a list that shows four: only the last four appear, newest first as
        // pest1.
        long[] kills = { 1, 9999, 35000, 1234567, 12345678, 250000000 };
        foreach (long kill in kills)
        {
            LastFuck.New(1);
            LastFuck.AddKill(kill);
        }
        // The auto mark shows on pest1 only.
        LastFuck.AutoFuck();
        // Numbers are cut to their leading digit and unit, not rounded: 250000000 shows as 2亿,
        // 12345678 as 1千万, 1234567 as 1百万 and 35000 as 3万.
        Assert.Equal("2亿", s.Shown("pest1/Label"));
        Assert.True(s.Visible("pest1/auto"));
        Assert.Equal("1千万", s.Shown("pest2/Label"));
        Assert.Equal("1百万", s.Shown("pest3/Label"));
        Assert.Equal("3万", s.Shown("pest4/Label"));
        Assert.False(s.Visible("pest2/auto"));
    }
}

/*
 * Checks a new game's first moments: the Android start calls, the title, and tapping the house up
 * to the tutorial's first step. It also covers buying stages, output over game time, and switching
 * tabs. Each test reruns itself in a fresh game, so it starts with an empty prefs file and no
 * workers.
 */
using UnityEngine;
using Xunit;

/// <summary>The start, the house, stages, output over time and the tabs.</summary>
public class StartTests
{
    [Fact]
    public void Start()
    {
        if (Fresh.Outside(this))
            return;
        Session s = new Session();
        // The start prints its Android calls: init, then the DataEye resume and login.
        Assert.Contains("android: com.unity3d.player.UnityPlayer.currentActivity.init(YOUR_APP_ID, YOUR_APP_KEY)", s.Printed);
        Assert.Contains("android: com.dataeye.DCAgent.onResume()", s.Printed);
        Assert.Contains("android: com.dataeye.DCAccount.login()", s.Printed);
        Assert.Equal("当前共 0 个儿孙", s.Shown("title/total"));
        Assert.Equal("0.0 /秒", s.Shown("title/speed"));
        Assert.Equal("10000", s.Shown("game/house"));
        Assert.True(s.Visible("game/arrow0"));
    }

    [Fact]
    public void TapHouse()
    {
        if (Fresh.Outside(this))
            return;
        // Each tap adds one worker and floats a +1 label over the house.
        Session s = new Session().Tap("house");
        Assert.Equal("+1", s.Shown("game/house/Hp(Clone)"));
        Assert.Contains("workers: 1", s.Look());
        // That makes 14 taps; the arrow stays until the 15th tap moves the tutorial to step 1 and
        // points at stage 1's add button.
        s.Tap("house", 13).Wait(0.2f);
        Assert.Equal("当前共 14 个儿孙", s.Shown("title/total"));
        Assert.True(s.Visible("arrow0"));
        s.Tap("house");
        Assert.Equal(1, NewBie.step);
        Assert.False(s.Visible("arrow0"));
        Assert.True(s.Visible("level1/add/arrow"));
    }

    [Fact]
    public void BuyStage()
    {
        if (Fresh.Outside(this))
            return;
        Session s = new Session().Tap("house", 15).Tap("level1/add");
        // The first stage 1 buy costs 15, the whole total, which leaves 0.
        Assert.Equal("需要派遣 15 个儿孙", s.Shown("buy_dialog/cost"));
        s.Tap("buy").Wait(0.2f);
        Assert.Equal(0, Factory.Total);
        Assert.Equal("锄头X1", s.Shown("level1/name"));
        Assert.Equal("0.1 /秒", s.Shown("level1/speed"));
        Assert.False(s.Visible("buy_dialog"));
        Assert.Contains("workers:", s.Look());

        // Prices rise by 2 per buy: 15, then 17, then 19.
        s.Fund(17).Tap("level1/add");
        Assert.Equal("需要派遣 17 个儿孙", s.Shown("buy_dialog/cost"));
        s.Tap("buy");
        Assert.Equal("锄头X2", s.Shown("level1/name"));
        Assert.Equal("需要派遣 19 个儿孙", s.Shown("buy_dialog/cost"));

        // Too little: nothing is bought and the price flashes.
        s.Tap("buy");
        Assert.Equal("锄头X2", s.Shown("level1/name"));
        // The flash is checked as any colour other than white.
        Assert.NotEqual(Color.white, Engine.Find("buy_dialog/cost").GetComponent<UILabel>().color);
        s.Tap("buy_dialog/close");
        Assert.False(s.Visible("buy_dialog"));
    }

    [Fact]
    public void OutputOverTime()
    {
        if (Fresh.Outside(this))
            return;
        // Stage 2 bought once gives 1.0 per second.
        Session s = new Session().Fund(200).Tap("level2/add").Tap("buy").Wait(0.2f);
        Assert.Equal("1.0 /秒", s.Shown("title/speed"));
        long before = Factory.Total;
        s.Wait(10);
        // Ten seconds at 1 per second gives 9 or 10, since one worker may still be on its way at
        // the end.
        Assert.InRange(Factory.Total - before, 9, 10);
        // The number of people drawn stays between 1 and MaxVisual.
        Assert.InRange(PersonPool.Count, 1, Factory.MaxVisual);

        // An item that raises a stage's output counts at once: 良种 doubles stage 1.
        s.Fund(1000).Tap("level1/add").Tap("buy").Tap("level1/add").Tap("buy", 4).Tap("buy_dialog/close").Tap("store_tab").Tap("良种").Tap("buy").Tap("game_tab").Wait(0.2f);
        Assert.Equal("2.0 /秒", s.Shown("title/speed"));
        before = Factory.Total;
        s.Wait(10);
        // Twenty seconds' worth at 2 per second, one short allowed.
        Assert.InRange(Factory.Total - before, 19, 20);
    }

    [Fact]
    public void Tabs()
    {
        if (Fresh.Outside(this))
            return;
        Session s = new Session().Tap("store_tab");
        // Only the chosen panel is shown.
        Assert.True(s.Visible("store") && !s.Visible("game") && !s.Visible("system"));
        // The selected tab is drawn white and the others are not.
        Assert.Equal(Color.white, Engine.Find("store_tab").GetComponent<UISprite>().color);
        Assert.NotEqual(Color.white, Engine.Find("game_tab").GetComponent<UISprite>().color);
        s.Tap("system_tab");
        Assert.True(s.Visible("system") && !s.Visible("store"));
        Assert.NotEqual(Color.white, Engine.Find("store_tab").GetComponent<UISprite>().color);
        s.Tap("game_tab");
        Assert.True(s.Visible("game") && !s.Visible("system"));
    }
}

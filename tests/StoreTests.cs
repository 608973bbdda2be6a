using UnityEngine;
using Xunit;

/// <summary>The store, its items' lock and visibility rules, and the zap charges.</summary>
public class StoreTests
{
    static string Icon(string item)
    {
        return Engine.Find("store/grid/" + item + "/icon").GetComponent<UISprite>().spriteName;
    }

    [Fact]
    public void Store()
    {
        if (Fresh.Outside(this))
            return;
        Session s = new Session();
        Assert.True(s.Visible("storeFlag"));
        s.Tap("store_tab");
        Assert.False(s.Visible("storeFlag"));
        Assert.Equal(7, Engine.Find("store/grid").transform.childCount);
        Assert.Equal("40075", Icon("铁锄"));
        Assert.True(s.Visible("豪宅/lock"));
        Assert.True(s.Visible("5号电池/new"));

        // A locked item tells what unlocks it; an owned one its description.
        s.Tap("豪宅");
        Assert.Equal("手动点击100次后解锁", s.Shown("message/lock"));
        s.Tap("message/close").Fund(1000).Tap("5号电池").Tap("buy");
        Assert.Equal(0, Factory.Total);
        Assert.True(s.Visible("5号电池/owned"));
        s.Tap("5号电池");
        Assert.Equal("最多可存3次电击", s.Shown("message/clue"));
        Assert.Equal(string.Empty, Engine.Find("message/lock").GetComponent<UILabel>().text);
        s.Tap("message/close");

        // Opening stage 1 unlocks the click item 铁锄 and lights the store flag.
        s.Tap("game_tab").Fund(115).Tap("level1/add").Tap("buy");
        Assert.True(s.Visible("storeFlag"));
        s.Tap("store_tab").Tap("铁锄").Tap("buy").Tap("game_tab").Wait(0.2f);
        Assert.Equal(20, Factory.ManualSpeed);
        Assert.Equal("10010", s.Shown("game/house"));
        long before = Factory.Total;
        s.Tap("house");
        Assert.Equal(20, Factory.Total - before);
    }

    [Fact]
    public void ItemRules()
    {
        if (Fresh.Outside(this))
            return;
        Session s = new Session().Tap("store_tab");
        // Hidden: tapping the placeholder does nothing.
        s.Tap("良种");
        Assert.False(s.Visible("message") || s.Visible("buy_dialog"));
        Assert.Equal("40075", Icon("庄园"));

        // A stage item shows once its stage opens, and unlocks at its amount.
        s.Tap("game_tab").Fund(100).Tap("level1/add").Tap("buy").Tap("store_tab");
        Assert.Equal("40020", Icon("良种"));
        Assert.True(s.Visible("良种/lock"));
        Assert.False(s.Visible("良种/new"));
        Assert.True(s.Visible("铁锄/new"));

        // 豪宅 opens after 100 taps, then the item that needs it shows.
        s.Tap("game_tab").Tap("house", 100).Fund(20000).Tap("store_tab");
        Assert.False(s.Visible("豪宅/lock"));
        s.Tap("豪宅").Tap("buy");
        Assert.Equal("40010", Icon("庄园"));
        Assert.False(s.Visible("庄园/lock"));
        Assert.Equal("40075", Icon("宫殿"));
    }

    [Fact]
    public void ZapCharges()
    {
        if (Fresh.Outside(this))
            return;
        Session s = new Session().Fund(1000).Tap("store_tab").Tap("5号电池").Tap("buy").Tap("game_tab");
        s.Fund(11100).Tap("lightning");
        Assert.Equal("需要派遣 100 个儿孙", s.Shown("buy_dialog/cost"));
        s.Tap("buy");
        Assert.Equal("需要派遣 1,000 个儿孙", s.Shown("buy_dialog/cost"));
        s.Tap("buy").Tap("buy");
        Assert.Equal(0, Factory.Total);
        Assert.False(s.Visible("buy_dialog"));
        Assert.Equal("X3", s.Shown("lightning/amount"));

        // The next pest is driven off by a charge, which is spent.
        s.Fund(10000).Tap("level2/add").Tap("buy").Until(() => Stat.autoFuck == 1, 400);
        Assert.Equal(0, Factory.EatCost);
        Assert.Equal("X2", s.Shown("lightning/amount"));
    }

    [Fact]
    public void ZapCapAndPrice()
    {
        if (Fresh.Outside(this))
            return;
        Session s = new Session().Tap("store_tab").Tap("zap");
        // No box: the cap is 0 and a message says what charges do.
        Assert.Equal("（最大：0）", s.Shown("zap/max"));
        Assert.Equal("电击", s.Shown("message/title"));
        s.Tap("message/close").Fund(101000).Tap("5号电池").Tap("buy").Tap("蓄电池").Tap("buy");
        Toy.count = 4;
        Assert.Equal("（最大：10）", s.Shown("zap/max"));
        s.Tap("zap");
        Assert.Equal("需要派遣 1,000,000 个儿孙", s.Shown("buy_dialog/cost"));
        s.Tap("buy_dialog/close");
        // At a cap of 10 or more, a full count opens nothing.
        Toy.count = 10;
        s.Tap("zap");
        Assert.False(s.Visible("buy_dialog") || s.Visible("message"));
    }
}

/*
 * Covers the recharge dialog and payment, the WeChat share with its reward cooldown, the
 * screenshot share, and the game's wrappers around Android calls. The game prints each Android
 * call as an "android: class.method(args)" line, and the tests read these lines from
 * Session.Printed. A payment result reaches the game as a message to the MM object, the way
 * PaySucceeds sends it.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Recharge, the WeChat share and its cooldown, the screenshot share, and the public calls.</summary>
public class ShareTests
{
    static void PaySucceeds()
    {
        // The string argument is the order id.
        GameObject.Find("MM").SendMessage("OnPaySuccess", "order-1");
    }

    [Fact]
    public void Recharge()
    {
        if (Fresh.Outside(this))
            return;
        Session s = new Session().Fund(500).Tap("charge").Wait(0.1f);
        Assert.Equal("当前有500个儿孙 / 花费 6¥ 可让当前儿孙翻倍", s.Shown("charge_dialog/desc"));
        Assert.Equal("儿孙数量翻倍", s.Shown("charge_dialog/item/func"));
        // Pay prints a charge call with a 36-character order id and closes the dialog; the total
        // changes only once success arrives.
        s.Tap("pay").Wait(5);
        Assert.Matches(@"android: com\.unity3d\.player\.UnityPlayer\.currentActivity\.charge\([0-9a-f-]{36}, 1\)", s.Printed);
        Assert.False(s.Visible("charge_dialog"));
        Assert.Equal(500, Factory.Total);
        PaySucceeds();
        // A recharge doubles the workers: 500 becomes 1000.
        Assert.Equal(1000, Factory.Total);
        Assert.Equal("您获得了500儿孙", s.Shown("message/clue"));
        Assert.Contains("android: com.dataeye.DCVirtualCurrency.onChargeOnlySuccess(6, CNY, mm)", s.Printed);
    }

    [Fact]
    public void RechargeAboveOneTrillionAddsOneTrillion()
    {
        if (Fresh.Outside(this))
            return;
        // Above one trillion, a recharge adds one trillion instead of doubling: 1000000000001
        // becomes 2000000000001.
        Session s = new Session().Fund(1000000000001).Tap("charge").Wait(0.1f);
        Assert.EndsWith("可让当前儿孙增加1万亿", s.Shown("charge_dialog/desc"));
        Assert.Equal("儿孙增加1万亿", s.Shown("charge_dialog/item/func"));
        PaySucceeds();
        Assert.Equal(2000000000001, Factory.Total);
    }

    [Fact]
    public void WeChatShare()
    {
        if (Fresh.Outside(this))
            return;
        Session s = new Session().Fund(1234).Tap("share");
        // 1234 is shown with a thousands separator.
        string text = "在『愚公移山』里我已经繁殖了1,234个儿孙了！";
        Assert.Equal(text, s.Shown("share_dialog/input"));
        s.Tap("send");
        // The picture goes out as a byte array and is printed only as its length.
        Assert.Matches("android: com.wellevel.www.wechat.wxapi.WXShare.ShareWebPage\\(true, http://son.wellevel.com, " + text + ", 快点分享到朋友圈吧!, byte\\[\\d+\\]\\)", s.Printed);
        // The first share gives 5 charges.
        Assert.Equal(5, Toy.count);
        Assert.Equal("分享成功！电击数量+5!", s.Shown("message/clue"));
        Assert.Contains("android: com.dataeye.DCEvent.onEventCount(Share_Success)", s.Printed);
        Assert.Matches(@"^[23]:\d\d:\d\d$", s.Tap("message/close").Shown("share/desc"));

        // Within three hours a share only thanks; after them it rewards again.
        s.Tap("share").Tap("send");
        Assert.Equal(5, Toy.count);
        Assert.Equal("分享成功！", s.Shown("message/clue"));
        // Setting the share time back by the cooldown's length ends the cooldown without waiting.
        WeiXin.dt = DateTime.Now.AddSeconds(-WeiXin.DELTA_TIME);
        Assert.Equal("分享微信", s.Tap("message/close").Shown("share/desc"));
        // The cooldown has passed, so this share rewards 5 more: 10 in all.
        s.Tap("share").Tap("send");
        Assert.Equal(10, Toy.count);
    }

    [Fact]
    public void ScreenshotShare()
    {
        if (Fresh.Outside(this))
            return;
        Session s = new Session().Fund(42).Tap("store_tab");
        // Shot returns to the game tab and opens the share dialog only after a delay: closed now,
        // open after 0.6 seconds.
        Operate.Shot();
        Assert.True(s.Visible("game"));
        Assert.False(s.Visible("share_dialog"));
        s.Wait(0.6f);
        Assert.Equal("在『愚公移山』里我已经繁殖了42个儿孙了！", s.Shown("share_dialog/input"));
        Texture2D picture = (Texture2D)Engine.Find("share_dialog/picture").GetComponent<UITexture>().mainTexture;
        // The picture is a capture of the whole screen.
        Assert.Equal((Screen.width, Screen.height), (picture.width, picture.height));
        s.Tap("send");
        // The printed byte count equals the PNG size of that same picture.
        Assert.Contains(", byte[" + picture.EncodeToPNG().Length + "])", s.Printed);
    }

    [Fact]
    public void PublicCalls()
    {
        if (Fresh.Outside(this))
            return;
        Session s = new Session();
        bool unlocked = false;
        // The callback runs only when unlock is tapped.
        UnlockDialog.Show("解锁", "解锁后可以继续", () => unlocked = true);
        Assert.Equal("解锁后可以继续", s.Shown("unlock_dialog/clue"));
        s.Tap("unlock");
        Assert.True(unlocked);

        WeiXinApi.ShareText(false, "hi");
        WeiXinApi.ShareImgPath(true, "/sdcard/a.png");
        WeiXinApi.ShareImgUrl(true, "http://example.org/a.png");
        WeiXinApi.ShareScreenshot(false, new Rect(0, 0, 4, 4));
        DCCoin.gain("id", 5, 10, "儿孙");
        DCLevels.begin(1, "stage1");
        // DCTaskType.GuideLine is printed as 1.
        DCTask.begin("task1", DCTaskType.GuideLine);
        DCMonitor.addMonitor("login", "desc", true, 7);
        // The wrappers do not always keep their own names or argument order: DCItem.consume prints
        // as DCItem.use, and DCCoin.gain prints its name argument before the two numbers.
        DCItem.consume("电击", "道具", 1, "自动驱赶");
        DCVirtualCurrency.OnCharge("order", 6, "CNY", "mm");
        foreach (string line in new[] {
            ".WXShare.ShareText(false, hi)", ".WXShare.ShareImgPath(true, /sdcard/a.png)",
            ".WXShare.ShareImgUrl(true, http://example.org/a.png)", ".WXShare.ShareImgBit(false, byte[",
            "android: com.dataeye.DCCoin.gain(id, 儿孙, 5, 10)", "com.dataeye.plugin.DCLevels.begin(1, stage1)",
            "com.dataeye.DCTask.begin(task1, 1)", "com.dataeye.DCMonitor.addMonitor(login, desc, true, 7)",
            "com.dataeye.DCItem.use(电击, 道具, 1, 自动驱赶)", "com.dataeye.DCVirtualCurrency.onCharge(order, 6, CNY, mm)" })
            Assert.Contains(line, s.Printed);
    }
}

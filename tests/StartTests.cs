using Xunit;

public class StartTests
{
    [Fact]
    public void Start()
    {
        if (Fresh.Outside(this))
            return;
        Session s = new Session();
        Assert.Contains("android: com.unity3d.player.UnityPlayer.currentActivity.init(YOUR_APP_ID, YOUR_APP_KEY)", s.Printed);
        Assert.Contains("android: com.dataeye.DCAgent.onResume()", s.Printed);
        Assert.Contains("android: com.dataeye.DCAccount.login()", s.Printed);
        Assert.Equal("当前共 0 个儿孙", s.Shown("title/total"));
        Assert.Equal("0.0 /秒", s.Shown("title/speed"));
        Assert.Equal("10000", s.Shown("game/house"));
        Assert.True(s.Visible("game/arrow0"));
    }
}

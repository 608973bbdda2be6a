using System;
using UnityEngine;

/// <summary>
/// 道具使用行为统计
/// </summary>
public class DCItem
{
    private static string JAVA_CLASS = "com.dataeye.DCItem";
    /// <summary>
    /// Held as a class handle, since only static methods are called.
    /// </summary>
    private static AndroidJavaObject item = new AndroidJavaClass(JAVA_CLASS);

    /// <summary>
    /// 玩家通过虚拟币（人民币或游戏内货币）购买获得道具
    /// </summary>
    /// <param name="itemId">道具ID</param>
    /// <param name="itemType">道具类型或道具包名</param>
    /// <param name="itemCount">获得的道具数量</param>
    /// <param name="virturalCurrency">虚拟币数量</param>
    /// <param name="currencyType">币种, CNY代表人民币，如果使用游戏内货币，对游戏内货币命名限制请参见相关指南</param>
    public static void buy(String itemId, String itemType, int itemCount, int virturalCurrency, String currencyType)
    {
        // Arguments are passed in the same order as this method's parameters.
        item.CallStatic("buy", itemId, itemType, itemCount, virturalCurrency, currencyType);
    }

    /// <summary>
    /// 玩家免费获得道具，如任务奖励、赠送
    /// </summary>
    /// <param name="itemId">道具ID</param>
    /// <param name="itemType">道具类型</param>
    /// <param name="itemCount">获得的道具数量</param>
    /// <param name="reason">获的原因</param>
    public static void get(String itemId, String itemType, int itemCount, String reason)
    {
        item.CallStatic("get", itemId, itemType, itemCount, reason);

    }

    /// <summary>
    /// 玩家消费道具，使用限制等等
    /// </summary>
    /// <param name="itemId">道具ID</param>
    /// <param name="itemType">道具类型</param>
    /// <param name="itemCount">道具消费数量</param>
    /// <param name="reason">使用道具的原因</param>
    public static void consume(String itemId, String itemType, int itemCount, String reason)
    {
        // The C# name consume maps to the Java method "use".
        item.CallStatic("use", itemId, itemType, itemCount, reason);
    }
}

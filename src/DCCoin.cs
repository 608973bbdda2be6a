using UnityEngine;

/// <summary>
/// 货币系统
/// </summary>
public class DCCoin
{
    private static string JAVA_CLASS = "com.dataeye.DCCoin";
    /// <summary>
    /// Created once, when this class is first used, and shared by every call.
    /// </summary>
    private static AndroidJavaObject coin = new AndroidJavaObject(JAVA_CLASS);

    /// <summary>
    /// 设置货币数量
    /// </summary>
    /// <param name="num">货币数量</param>
    /// <param name="coinType">字符串类型，类型只可以从平台申请，否则会影响关键数据的统计</param>
    public static void setCoinNum(int num, string coinType)
    {
        // CallStatic on an instance calls the static Java method of its class.
        coin.CallStatic("setCoinNum", num, coinType);
    }

    /// <summary>
    /// 损失货币量
    /// </summary>
    /// <param name="id">账户唯一标示</param>
    /// <param name="lost">损失的货币量</param>
    /// <param name="left">账户剩余的货币量</param>
    /// <param name="coinType">字符串类型，类型只可以从平台申请，否则会影响关键数据的统计</param>
    public static void lost(string id, int lost, int left, string coinType)
    {
        // The Java argument order differs from this method's: id, coinType, then the amounts.
        coin.CallStatic("lost", id, coinType, lost, left);
    }

    /// <summary>
    /// 获得货币量
    /// </summary>
    /// <param name="id">账户唯一标示</param>
    /// <param name="gain">获得的货币量</param>
    /// <param name="left">账户剩余的货币量</param>
    /// <param name="coinType">字符串类型，类型只可以从平台申请，否则会影响关键数据的统计</param>
    public static void gain(string id, int gain, int left, string coinType)
    {
        // Same reordering as lost: coinType is passed before the amounts.
        coin.CallStatic("gain", id, coinType, gain, left);
    }
}

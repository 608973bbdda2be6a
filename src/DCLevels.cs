using UnityEngine;

public class DCLevels
{
    private static string JAVA_CLASS = "com.dataeye.plugin.DCLevels";
    /// <summary>
    /// Class handle created once at first use; only static methods are called on it.
    /// </summary>
    private static AndroidJavaObject levels = new AndroidJavaClass(JAVA_CLASS);

    /// <summary>
    /// 开始关卡
    /// </summary>
    /// <param name="levelNumber">关卡序号</param>
    /// <param name="levelId">关卡对应的ID</param>
    public static void begin(int levelNumber, string levelId)
    {
        // The level number and id are passed unchanged in this order.
        levels.CallStatic("begin", levelNumber, levelId);
    }

    /// <summary>
    /// 完成关卡
    /// </summary>
    /// <param name="levelId">关卡对应的ID</param>
    public static void complete(string levelId)
    {
        levels.CallStatic("complete", levelId);
    }

    /// <summary>
    /// 关卡失败
    /// </summary>
    /// <param name="levelId">关卡对应的ID</param>
    /// <param name="failPoint">失败点</param>
    public static void fail(string levelId, string failPoint)
    {
        levels.CallStatic("fail", levelId, failPoint);
    }
}

using UnityEngine;

/// <summary>
/// 自定义事件统计
/// </summary>
public class DCEvent
{
    private static string JAVA_CLASS = "com.dataeye.DCEvent";
    private static AndroidJavaObject dcEvent = new AndroidJavaClass(JAVA_CLASS);

    /// <summary>
    /// 事件计数
    /// </summary>
    /// <param name="eventId">事件ID</param>
    public static void onEventCount(string eventId)
    {
        dcEvent.CallStatic("onEventCount", eventId);
    }
}

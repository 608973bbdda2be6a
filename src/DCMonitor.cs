/*
 * Forwards a monitoring event (name, description, success flag and duration) to a Java class
 * through a static AndroidJavaObject created when the type is first used.
 */
using UnityEngine;

public class DCMonitor
{
    private static string JAVA_CLASS = "com.dataeye.DCMonitor";
    private static AndroidJavaObject monitor = new AndroidJavaObject(JAVA_CLASS);

    /// <summary>
    /// 添加监控事件
    /// </summary>
    /// <param name="monitorName">监控事件名:每个监控事件包含调用成功和失败两种状态，方便运维人员统计比较</param>
    /// <param name="callDesc">调用描述</param>
    /// <param name="isSucc">调用是否成功,调用成功或调用失败</param>
    /// <param name="duration">调用耗时</param>
    public static void addMonitor(string monitorName, string callDesc, bool isSucc, long duration)
    {
        monitor.CallStatic("addMonitor", monitorName, callDesc, isSucc, duration);
    }
}

/*
 * Passes the app's moves to the foreground and background on to the static onResume and onPause
 * methods of one Java class.
 */
using UnityEngine;

/// <summary>
/// 应用启动与暂停统计
/// </summary>
public class DCAgent
{
    private static string JAVA_CLASS = "com.dataeye.DCAgent";
    /// <summary>
    /// One handle serves both methods; it is made when the class is first used.
    /// </summary>
    private static AndroidJavaObject agent = new AndroidJavaClass(JAVA_CLASS);

    /// <summary>
    /// 应用回到前台
    /// </summary>
    public static void onResume()
    {
        agent.CallStatic("onResume");
    }

    /// <summary>
    /// 应用进入后台
    /// </summary>
    public static void onPause()
    {
        agent.CallStatic("onPause");
    }
}

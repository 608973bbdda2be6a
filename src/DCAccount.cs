/*
 * Sends a login call to the Android class com.dataeye.DCAccount through one shared static Java
 * class handle.
 */
using UnityEngine;

/// <summary>
/// 玩家帐户统计
/// </summary>
public class DCAccount
{
    private static string JAVA_CLASS = "com.dataeye.DCAccount";
    private static AndroidJavaObject account = new AndroidJavaClass(JAVA_CLASS);

    /// <summary>
    /// 玩家登录
    /// </summary>
    public static void login()
    {
        account.CallStatic("login");
    }
}

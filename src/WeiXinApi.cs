/*
 * Wraps a Java share class. Awake records the instance, creates the class handle once and calls
 * Init. The static share methods pass text, image bytes, paths, URLs or web-page data straight
 * through, and ShareScreenshot first encodes a screen area as PNG. OnWeChatResp parses the result
 * string and raises wechatApiResult only when errcode is "0". The static methods depend on Awake
 * having run, because wxJava is null until then.
 */
using System;
using UnityEngine;

public sealed class WeiXinApi : MonoBehaviour
{
    public delegate void WeiXinApiResult(string r);

    public static WeiXinApi instance;

    public static event WeiXinApiResult wechatApiResult;

    private static AndroidJavaClass wxJava;

    private void Awake()
    {
        instance = this;
        // The handle is static and created only once, but Init is called on every Awake.
        if (wxJava == null)
        {
            wxJava = new AndroidJavaClass("com.wellevel.www.wechat.wxapi.WXShare");
        }
        wxJava.CallStatic("Init");
        Debug.Log("开始初始化微信");
    }

    /// <summary>
    /// 分享文本
    /// </summary>
    /// <param name="shareFriendCircle">是否分享到朋友圈,false：会话，true：朋友圈</param>
    /// <param name="text">需要分享的文本</param>
    public static void ShareText(bool shareFriendCircle, string text)
    {
        wxJava.CallStatic("ShareText", shareFriendCircle, text);
    }

    /// <summary>
    /// 分享当前截屏到微信
    /// </summary>
    /// <param name="shareFriendCircle">是否分享到朋友圈,false：会话，true：朋友圈</param>
    /// <param name="rect">截屏区域</param>
    public static void ShareScreenshot(bool shareFriendCircle, Rect rect)
    {
        // The float width and height are truncated for the texture size, so 720.6 becomes 720.
        // ReadPixels copies from the active render target, so the call must happen when that
        // target holds the finished frame.
        var tex = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);   // rect为需要被截取的区域
        tex.ReadPixels(rect, 0, 0);
        tex.Apply();
        byte[] bytes = tex.EncodeToPNG();
        // The PNG bytes are already encoded, so the temporary texture can be destroyed before
        // sharing.
        Destroy(tex);
        ShareImgBit(shareFriendCircle, bytes);
    }

    /// <summary>
    /// 通过字节数组分享图片
    /// </summary>
    /// <param name="shareFriendCircle">是否分享到朋友圈,false：会话，true：朋友圈</param>
    /// <param name="bitmap">图片字节数组</param>
    public static void ShareImgBit(bool shareFriendCircle, byte[] bitmap)
    {
        wxJava.CallStatic("ShareImgBit", shareFriendCircle, bitmap);
    }

    /// <summary>
    /// 通过路径分享图片
    /// </summary>
    /// <param name="shareFriendCircle">是否分享到朋友圈,false：会话，true：朋友圈</param>
    /// <param name="path">图片文件路径</param>
    public static void ShareImgPath(bool shareFriendCircle, string path)
    {
        wxJava.CallStatic("ShareImgPath", shareFriendCircle, path);
    }

    /// <summary>
    /// 通过图片链接分享图片
    /// </summary>
    /// <param name="shareFriendCircle">是否分享到朋友圈,false：会话，true：朋友圈</param>
    /// <param name="url">图片链接</param>
    public static void ShareImgUrl(bool shareFriendCircle, string url)
    {
        wxJava.CallStatic("ShareImgUrl", shareFriendCircle, url);
    }

    //通过链接分享
    public static void ShareLink(bool shareFriendCircle, string url, string title, string description, byte[] img)
    {
        wxJava.CallStatic("ShareWebPage", shareFriendCircle, url, title, description, img);
    }

    public void OnWeChatResp(string message)
    {
        Debug.LogWarning("Share finish，返回结果：" + message);

        // For "errcode=0&msg=ok" the pairs split into key and value, giving errCode "0". A piece
        // without exactly one '=' is skipped, and a later errcode overrides an earlier one.
        string[] vParts = message.Split(new char[] { '&' });
        string errCode = string.Empty;
        foreach (var item in vParts)
        {
            string[] vParaParts = item.Split(new char[] { '=' });
            if (vParaParts.Length != 2)
            {
                continue;
            }
            else if ("errcode" == vParaParts[0].Trim())
            {
                errCode = vParaParts[1].Trim();
            }
        }

        // If there is no errcode, or any value other than "0", the message is only logged and no
        // event is raised.
        if (errCode == "0")
        {
            if (wechatApiResult != null)
                wechatApiResult(message);
        }
    }
}

/*
 * Fetches a JSON ad configuration at startup and fills up to four clickable textures with
 * downloaded ad images. Awake wires the click handlers, keeps a persistent device id in
 * PlayerPrefs and sends one HTTP request whose response text goes to RequestAd. RequestAd sets
 * activityAd and the four link fields, then starts one DownAd coroutine per image key it finds.
 * The click handlers share activityAd with the parser, so a click before the response arrives, or
 * after a config that disables ads, opens nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// 开机广告
/// </summary>
public class Ad : MonoBehaviour
{
    /// <summary>
    /// 广告请求地址
    /// </summary>
    private const string URL = "http://ads.example/yugong/ad.php";

    

    /// <summary>
    /// 是否开启活动
    /// </summary>
    public bool activityAd = false;

    /// <summary>
    /// 开机广告
    /// </summary>
    public UITexture texture;

    /// <summary>
    /// 左边广告
    /// </summary>
    public UITexture ad1;

    /// <summary>
    /// 右边广告
    /// </summary>
    public UITexture ad2;

    /// <summary>
    /// 左边广告的连接
    /// </summary>
    private string url1;

    /// <summary>
    /// 右边广告的链接
    /// </summary>
    private string url2;

    /// <summary>
    /// 精品添加的广告
    /// </summary>
    public UITexture ad3;

    /// <summary>
    ///添加广告的链接
    /// </summary>
    private string url3;

    /// <summary>
    /// Link for the startup texture, taken from "down_ad_url"; it stays empty until the config
    /// supplies one, and the click handler ignores an empty link.
    /// </summary>
    private string openUrl = string.Empty;

    private void Awake()
    {
        // Reset first so all four click handlers stay inert until RequestAd reads a nonzero
        // "activity_ad".
        activityAd = false;
        texture.GetComponent<Button>().eClick += target =>
        {
            if (activityAd && !string.IsNullOrEmpty(openUrl))
                Application.OpenURL(openUrl);
        };
        ad1.GetComponent<Button>().eClick += target =>
        {
            if (activityAd && !string.IsNullOrEmpty(url1))
                Application.OpenURL(url1);
        };
        ad2.GetComponent<Button>().eClick += target =>
        {
            if (activityAd && !string.IsNullOrEmpty(url2))
                Application.OpenURL(url2);
        };
        ad3.GetComponent<Button>().eClick += target =>
        {
            if (activityAd && !string.IsNullOrEmpty(url3))
                Application.OpenURL(url3);
        };
        // The id is generated only when none is stored: a GUID with its four dashes removed gives
        // 32 hex characters, saved so later launches send the same value.
        string device = PlayerPrefs.GetString("device");
        if (string.IsNullOrEmpty(device))
        {
            device = Guid.NewGuid().ToString();
            device = device.Replace("-", string.Empty);
            PlayerPrefs.SetString("device", device);
        }
        //下载广告
        string url = string.Format("{0}?w={1}&device={2}&id={3}&pf={4}&channel={5}", URL, Util.Width, SystemInfo.deviceModel, device, Platform, Channel);
        // The query carries the screen width, the device model, the stored id and the static
        // Platform and Channel values; the response is handled asynchronously in the callback.
        BestHTTP.HTTPManager.SendRequest(url, (request, response) =>
        {
            // Unity's overloaded comparison treats a destroyed component as null, so the callback
            // stops if this object was destroyed while the request was in flight.
            if (this == null)
                return;
            // Any failure while parsing or reading the config is swallowed, leaving the textures
            // empty and activityAd unchanged.
            try
            {
                RequestAd(response.DataAsText);
            }
            catch
            {
            }
        });
    }

    /// <summary>
    /// 下载广告内容
    /// </summary>
    /// <param name="url">广告地址 Url</param>
    /// <param name="texture"> 显示广告的对象</param>
    private IEnumerator DownAd(String url, UITexture texture)
    {
        Debug.Log("开始下载广告:" + url);
        // The coroutine yields until the download completes, so the texture changes a frame or
        // more after RequestAd returns.
        WWW www = ResourceM.Download(url);
        yield return www;
        // On a download error, or if the target was destroyed, the texture is left untouched.
        if (string.IsNullOrEmpty(www.error) && texture != null)
        {
            // The response is read as an asset bundle whose main asset is cast to Texture; a main
            // asset of another type gives a null texture.
            texture.mainTexture = www.assetBundle.mainAsset as Texture;
            texture.MakePixelPerfect();
            // Only the boutique ad gets its collider resized: height 300 gives a collider 300 tall
            // centred at -150. Integer division means height 301 also centres at -150.
            if (texture == ad3)
            {
                BoxCollider bc = texture.GetComponent<BoxCollider>();
                Vector3 size = bc.size;
                Vector3 c = bc.center;
                bc.size = new Vector3(size.x, texture.height, size.z);
                bc.center = new Vector3(c.x, -texture.height / 2, c.z);
            }
        }
    }

    /// <summary>
    /// 解析服务器下载回来的广告配置文件
    /// </summary>
    /// <param name="content">广告配置内容</param>
    private void RequestAd(string content)
    {
        JsonReader reader = new JsonReader(content.Trim());
        JsonData data = JsonMapper.ToObject(reader);
        IDictionary dictionary = data;
        // A missing "activity_ad" key keeps the false set in Awake, so the method returns early.
        // The value "0" disables ads; any other value enables them.
        if (dictionary.Contains("activity_ad"))
            activityAd = dictionary["activity_ad"].ToString() != "0";
        if (!activityAd)
        {
            Debug.Log("服务器配置不需要显示广告");
            return;
        }
        // Links are read before any image download starts, so each is in place by the time its
        // image can be shown and clicked.
        if (dictionary.Contains("down_ad_url"))
            openUrl = dictionary["down_ad_url"].ToString();
        if (dictionary.Contains("top_l_ad_url"))
            url1 = dictionary["top_l_ad_url"].ToString();
        if (dictionary.Contains("top_r_ad_url"))
            url2 = dictionary["top_r_ad_url"].ToString();
        if (dictionary.Contains("boutique_ad_url"))
            url3 = dictionary["boutique_ad_url"].ToString();

        // Each image key starts its own coroutine; the downloads run side by side and may finish
        // in any order.
        if (dictionary.Contains("down_ad"))
            StartCoroutine(DownAd(dictionary["down_ad"].ToString(), texture));
        if (dictionary.Contains("top_l_ad"))
            StartCoroutine(DownAd(dictionary["top_l_ad"].ToString(), ad1));
        if (dictionary.Contains("top_r_ad"))
            StartCoroutine(DownAd(dictionary["top_r_ad"].ToString(), ad2));
        if (dictionary.Contains("boutique_ad"))
            StartCoroutine(DownAd(dictionary["boutique_ad"].ToString(), ad3));
    }

    /// <summary>
    /// 平台
    /// </summary>
    public static string Platform
    {
        get
        {
            return "android";
        }
    }

    /// <summary>
    /// 渠道
    /// </summary>
    public static string Channel
    {
        get
        {
            //在线游戏：wellevel
            //单机版：mm
            string channel = "wellevel";
            channel = "mm";
            return channel;
        }
    }
}

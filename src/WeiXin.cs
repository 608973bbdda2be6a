/*
 * Runs the share panel. Show opens it with an optional image and a prefilled message holding the
 * total, submit sends the message and a PNG of the shown texture through WeiXinApi, and the result
 * callback closes the panel. A result grants bonux (5) to Toy.count only if DELTA_TIME, three
 * hours or 10,800 seconds, has passed since dt, which is then reset to now. dt is saved and
 * restored through PlayerPrefs under "weixin".
 */
using UnityEngine;
using System;

public class WeiXin : MonoBehaviour
{
    public const int DELTA_TIME = 3 * 60 * 60;
    public const int bonux = 5;
    public UIInput input;
    public Button submit, shareBtn, close;
    public UITexture texture;
    private static WeiXin instance;
    public static DateTime dt;

    /// <summary>
    /// The last rewarded share time is kept as UTC file time and read back as local time, the
    /// time it is compared with.
    /// </summary>
    public static void Save()
    {
        try
        {
            PlayerPrefs.SetString("weixin", dt.ToFileTimeUtc().ToString());
        }
        catch { }
    }

    public static void Restore()
    {
        string _dt = PlayerPrefs.GetString("weixin", string.Empty);
        // With no stored time, or an unparsable one, dt stays at its default far in the past, so
        // the next share earns the bonus.
        if (!string.IsNullOrEmpty(_dt))
        {
            try
            {
                dt = DateTime.FromFileTime(Convert.ToInt64(_dt));
            }
            catch { }
        }
    }

    void Awake()
    {
        instance = this;

        WeiXinApi.wechatApiResult += delegate(string r)
        {
            Hide();
            if (DateTime.Now.Subtract(dt).TotalSeconds >= DELTA_TIME)
            {
                Toy.count += bonux;
                dt = DateTime.Now;
                // The analytics call is wrapped so that a failure there is logged and the reward
                // message still shows.
                try
                {
                    Debug.Log("******************************Share_Success");
                    DCEvent.onEventCount("Share_Success");
                }
                catch(Exception e){
                    Debug.LogException(e);
                }
                MessageBox.Show("60005", "提示", string.Format("分享成功！电击数量+{0}!", bonux), string.Empty);
            }
            else
            {
                try
                {
                    Debug.Log("******************************Only_Share_Success");
                    DCEvent.onEventCount("Only_Share_Success");
                }
                catch (Exception e) {
                    Debug.LogException(e);
                }
                MessageBox.Show("60005", "提示", "分享成功！", string.Empty);
            }
        };

        Hide();

        close.eClick += delegate (GameObject target)
        {
            Hide();
        };

        shareBtn.eClick += delegate(GameObject target)
        {
            // Passing null keeps whatever texture the panel last showed.
            Show(null, Factory.Total);
        };

        submit.eClick += delegate(GameObject target)
        {
            // The cast expects a Texture2D, such as the one Util.ScreenShot returns, and the
            // trimmed input becomes the message.
            WeiXinApi.ShareLink(true, "http://son.wellevel.com", input.value.Trim(), "快点分享到朋友圈吧!", ((Texture2D)texture.mainTexture).EncodeToPNG());
        };
    }

    public static void Hide()
    {
        if (instance != null)
            instance.gameObject.SetActive(false);
    }

    public static void Show(Texture t, long total)
    {
        if (instance == null)
            return;

        instance.gameObject.SetActive(true);
        if (t != null)
            instance.texture.mainTexture = t;
        instance.input.value = string.Format("在『愚公移山』里我已经繁殖了{0}个儿孙了！", Util.StrNumber(total));
    }
}

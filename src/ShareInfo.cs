/*
 * Each frame shows the share prompt once WeiXin's cooldown since dt has passed; otherwise it shows
 * the time left as h:mm:ss, so 3725 seconds displays as 1:02:05.
 */
using UnityEngine;
using System;

public class ShareInfo : MonoBehaviour
{
    public UILabel func;
    public UILabel desc;

    void Update()
    {
        if (DateTime.Now.Subtract(WeiXin.dt).TotalSeconds >= WeiXin.DELTA_TIME)
        {
            desc.text = "分享微信";
        }
        else
        {
            int left = WeiXin.DELTA_TIME - (int)DateTime.Now.Subtract(WeiXin.dt).TotalSeconds;
            desc.text = string.Format("{0}:{1:00}:{2:00}", left / 3600, left % 3600 / 60, left % 60);
        }
    }
}

/*
 * Starts up from the first scene. Awake tests whether the dynamic font renders, calls init on the
 * Android activity and restores saved state for the static systems. Start keeps the object alive
 * across scenes and loads "Main". A pause saves every system, with Stat.Save last.
 */
using System;
using System.Collections;
using UnityEngine;

//识别程序的第一个场景
public class Init : MonoBehaviour
{
    public Font dynicfont;
	[HideInInspector]
    public static bool isSupportDynamicFont = false;

    void Awake()
    {
        try
        {
            // Any exception is logged and the flag stays false.
            isSupportDynamicFont = CheckDynamicFontSupport();
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }

		// Reaches the current Android activity through Unity's Java bridge and calls its init
		// method with two string arguments.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("init", new object[] {"YOUR_APP_ID", "YOUR_APP_KEY"});// 初始化SDK

		//恢复存档，Factory在自己的Awake中恢复
		Stat.Restore();
		LastFuck.Restore();
		StoreUI.Restore();
		Toy.Restore();
		WeiXin.Restore();
	}


	IEnumerator Start()
	{
		//避免从其他场景如自定义的打开脚本的场景
		DontDestroyOnLoad(gameObject);
		// DontDestroyOnLoad comes first so the pause handler survives the scene change.
		Application.LoadLevel("Main");

        DCAgent.onResume();
        DCAccount.login();

		yield break;
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			DCAgent.onPause();
			//保存存档，Stat.Save最后调用，由它写入磁盘
			Factory.Save();
			LastFuck.Save();
			StoreUI.Save();
			Toy.Save();
			WeiXin.Save();
			Stat.Save();

		} else {

			DCAgent.onResume();
		}
	}

    private bool CheckDynamicFontSupport()
    {
        try
        {
            // Asks the font to render four characters and treats any pixel with non-zero alpha in
            // its texture as proof of support; if reading the texture throws, that is logged and
            // the result is false.
            dynicfont.RequestCharactersInTexture("愚公移山");
            Texture2D tex = (Texture2D)dynicfont.material.mainTexture;

            Color[] pixels = tex.GetPixels();
            Debug.Log("length = " + pixels.Length);
            for (int i = 0; i < pixels.Length; ++i)
            {
                Color col = pixels[i];
                if (col.a != 0)
                {
                    Debug.Log("------------support");
                    return true;

                }
            }
        }

        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
        Debug.Log("------------un support");
        return false;
    }
}

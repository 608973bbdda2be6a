/*
 * Shared helpers: a UI-layer screenshot, prefab instancing that keeps the local transform and
 * takes the parent's layer, a screen width scaled to a 960-unit height, and number formatting.
 */
using UnityEngine;

public static class Util
{
    public static Texture ScreenShot()
    {
        GameObject camObject = new GameObject();
        Camera cam = camObject.AddComponent<Camera>();
        // The camera settings come from the camera on the object tagged "Player", and the mask
        // then limits rendering to the "ui" layer.
        GameObject mainCam = GameObject.FindGameObjectWithTag("Player");

        cam.CopyFrom(mainCam.camera);

        cam.cullingMask = 1 << LayerMask.NameToLayer("ui");

        int screenshotWidth = Screen.width;
        int screenshotHeight = Screen.height;
        RenderTexture rTex = new RenderTexture(screenshotWidth, screenshotHeight,
            8, RenderTextureFormat.ARGB32);

        cam.targetTexture = rTex;
        cam.Render();

        // ReadPixels reads from the active render texture, so rTex must be made active first.
        // RGB24 drops alpha, and the caller owns the returned texture.
        RenderTexture.active = rTex;
        Texture2D tex = new Texture2D(screenshotWidth, screenshotHeight, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, rTex.width, screenshotHeight), 0, 0);
        tex.Apply();

        // Unbinds the render texture, then destroys it with the camera.
        RenderTexture.active = null;
        Object.Destroy(camObject);
        Object.Destroy(rTex);
        return tex;
    }

    public static GameObject InstantiateLayer(this GameObject ob, Transform parent)
    {
        if (ob == null)
            return null;

        Vector3 po = ob.transform.localPosition;
        Quaternion qu = ob.transform.localRotation;
        Vector3 sc = ob.transform.localScale;

        GameObject prefab = Object.Instantiate(ob) as GameObject;
        // Assigning parent keeps the world transform and changes the local values, so the saved
        // local position, rotation and scale are reapplied afterwards.
        prefab.transform.parent = parent;
        prefab.transform.localPosition = po;
        prefab.transform.localRotation = qu;
        prefab.transform.localScale = sc;
        SetLayer(prefab, parent.gameObject.layer);

        return prefab;
    }

    public static void SetLayer(GameObject ob, int layer)
    {
        // Sets the layer on the object and, recursively, on every descendant.
        ob.layer = layer;
        for (int i=0; i<ob.transform.childCount; i++)
        {
            GameObject g = ob.transform.GetChild(i).gameObject;
            SetLayer(g, layer);
        }
    }

    public static int Width
    {
        get
        {
            // Multiplying before dividing keeps integer precision: 1136x640 gives 1136*960/640 =
            // 1704, and 640x960 gives 640.
            return Screen.width * 960 / Screen.height;
        }
    }

    public static string StrNumber(long c)
    {
        // N0 groups digits with the current culture's separator and shows no decimals, so 1234567
        // can become "1,234,567"; the float and double overloads keep one decimal.
        return string.Format("{0:N0}", c);
    }

    public static string StrNumber(float c)
    {
        return string.Format("{0:N1}", c);
    }

    public static string StrNumber(double c)
    {
        return string.Format("{0:N1}", c);
    }
}

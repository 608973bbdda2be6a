// Stand-in for the NGUI UI kit (not to be had here): widgets, labels, sprites, textures, input,
// the atlas and scroll views. Art is blank: every sprite is one placeholder size.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] private int mWidth = 100;
    [SerializeField] private int mHeight = 100;
    [SerializeField] private int mDepth;
    [SerializeField] private Color mColor = Color.white;

    public int width { get { return mWidth; } set { mWidth = value; } }
    public int height { get { return mHeight; } set { mHeight = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public Color color { get { return mColor; } set { mColor = value; } }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public virtual void MakePixelPerfect()
    {
    }
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;

    public override void MakePixelPerfect()
    {
        width = UIAtlas.SIZE;
        height = UIAtlas.SIZE;
    }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;

    public override void MakePixelPerfect()
    {
        if (mainTexture == null)
            return;
        width = mainTexture.width;
        height = mainTexture.height;
    }
}

public class UIInput : MonoBehaviour
{
    public string value = string.Empty;
}

public class UISpriteData
{
    public int width = UIAtlas.SIZE;
    public int height = UIAtlas.SIZE;
}

public class UIAtlas : MonoBehaviour
{
    /// <summary>The placeholder size of every sprite.</summary>
    public const int SIZE = 100;

    public UISpriteData GetSprite(string name)
    {
        // Any name gets sprite data here, even an unknown one; NGUI's UIAtlas.GetSprite returns
        // null for a name the atlas lacks.
        return new UISpriteData();
    }
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>
    /// Does nothing here; NGUI's version moves the scroll view back to its start.
    /// </summary>
    public void ResetPosition()
    {
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public static class NGUITools
{
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T found = t.GetComponent<T>();
            if (found != null)
                return found;
        }
        return null;
    }
}

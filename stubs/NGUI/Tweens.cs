// Stand-in for NGUI's tweens (not to be had here): they move by game time each frame and switch
// themselves off at the end. They start switched off, as placed in a scene.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    /// <summary>
    /// The default here is 0.3 seconds; NGUI's UITweener defaults to 1 second.
    /// </summary>
    public float duration = 0.3f;
    public float tweenFactor;
    private int direction = 1;

    protected UITweener()
    {
        m_Enabled = false;
    }

    void Update()
    {
        // The factor moves linearly; NGUI first passes it through the tween's animation curve.
        tweenFactor = Mathf.Max(0, Mathf.Min(1, tweenFactor + direction * (duration > 0 ? Time.deltaTime / duration : 1f)));
        Sample(tweenFactor);
        if (tweenFactor == (direction > 0 ? 1 : 0))
            enabled = false;
    }

    public void PlayForward()
    {
        Play(1);
    }

    public void PlayReverse()
    {
        Play(-1);
    }

    private void Play(int dir)
    {
        direction = dir;
        enabled = true;
        Update();
    }

    public void ResetToBeginning()
    {
        tweenFactor = direction < 0 ? 1 : 0;
        Sample(tweenFactor);
    }

    protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void Sample(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor)
    {
        transform.localEulerAngles = Vector3.Lerp(from, to, factor);
    }
}

public class TweenAlpha : UITweener
{
    public float from, to = 1;

    protected override void Sample(float factor)
    {
        GetComponent<UIWidget>().alpha = Mathf.Lerp(from, to, factor);
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;

    protected override void Sample(float factor)
    {
        GetComponent<UIWidget>().color = Color.Lerp(from, to, factor);
    }
}

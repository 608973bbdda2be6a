/*
 * Raises click and double-click events for an object with a BoxCollider. The private handlers are
 * reached by message name rather than called directly.
 */
using UnityEngine;

/// <summary>
/// 自定义按钮
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class Button : MonoBehaviour
{
    public event ClickCallback eClick;

    public event ClickCallback eDClick;

    private void OnClick()
    {
        if (eClick != null)
        {
            eClick(gameObject);
            // The click sound plays only when at least one eClick listener exists, so a button
            // with no subscribers stays silent.
            SoundPlay.Click();
        }
    }

    private void OnDoubleClick()
    {
        if (eDClick != null)
        {
            eDClick(gameObject);
        }
    }
}

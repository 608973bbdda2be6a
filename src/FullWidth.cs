/*
 * Sets the attached sprite's width to Util.Width plus 4 on start, also in the editor.
 */
using UnityEngine;


[ExecuteInEditMode]
public class FullWidth : MonoBehaviour
{
    void Start()
    {
        SetWidth();
    }

    void SetWidth()
    {
        UISprite sprite = GetComponent<UISprite>();

        sprite.width = Util.Width + 4;
    }
}

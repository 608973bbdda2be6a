/*
 * Shrinks the object uniformly on screens narrower than 2:3, scaling by ratio*960/640;
 * ExecuteInEditMode applies this in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Ratio : MonoBehaviour
{
    void Awake()
    {
        float ratio = (float)Screen.width / Screen.height;
        if (ratio > 2f / 3)
            transform.localScale = Vector3.one;
        else
            transform.localScale = Vector3.one * ratio * 960f / 640f;
    }
}

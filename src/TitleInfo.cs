/*
 * Every 0.1 seconds, for as long as the coroutine runs, writes Factory.Total and Factory.CurrSpeed
 * into the title labels using Util.StrNumber.
 */
using UnityEngine;
using System.Collections;

public class TitleInfo : MonoBehaviour
{
    public UILabel total, speed;

    void Start()
    {
        StartCoroutine(Redraw());
    }

    private IEnumerator Redraw()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            total.text = string.Format("当前共 {0} 个儿孙", Util.StrNumber(Factory.Total));
            speed.text = string.Format("{0} /秒", Util.StrNumber(Factory.CurrSpeed));
        }
    }
}

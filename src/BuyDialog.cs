/*
 * Runs a single-instance purchase dialog. Show fills the icon, the texts, the cost and a callback
 * on the static instance. The buy button runs the callback only when Factory.Total covers the
 * cost; otherwise it flashes and scales the cost label. instance is set in Awake, so Show and Hide
 * do nothing before then. The dialog never deducts the cost or closes itself after a purchase;
 * after the callback it logs the buy and refreshes Factory levels and speed.
 */
using System.Collections;
using UnityEngine;

public delegate void OnBuyCallback();

public class BuyDialog : MonoBehaviour
{
    private static BuyDialog instance;

    public UISprite iconSprite;//图片

    public UILabel titleLabel;//标题

    public UILabel costLabel;//消耗

    public UILabel totalLabel;//总共

    public UILabel descLabel;//解释

    public Button close;

    public Button buy;

    /// <summary>
    /// 回掉
    /// </summary>
    private OnBuyCallback cb;

    /// <summary>
    /// 消耗
    /// </summary>
    private long cost;

    private void Awake()
    {
        instance = this;
        // Hide already works here because instance was assigned on the line above, so the dialog
        // starts hidden.
        Hide();
        close.eClick += target => Hide();
        buy.eClick += target =>
        {
            // An equal total passes: with Total 100 and cost 100, the purchase goes ahead.
            if (Factory.Total < cost)
            {
                Debug.Log(Factory.Total + " < " + cost);
                StartCoroutine(ClueAni());
                return;
            }
            // With no callback set, nothing is logged or refreshed.
            if (cb != null)
            {
                cb();
                DCItem.buy(titleLabel.text, "道具", 1, 1, "儿孙");
                // These refreshes run after the callback, so they see whatever state the callback
                // left in Factory.
                Factory.InitLevelAdd();
                Factory.UpdateSpeed();
            }
        };
    }

    /// <summary>
    /// 材料不足后的动画效果
    /// </summary>
    /// <returns></returns>
    private IEnumerator ClueAni()
    {
        TweenColor tc = costLabel.GetComponent<TweenColor>();
        TweenScale ts = costLabel.GetComponent<TweenScale>();
        tc.PlayForward();
        ts.PlayForward();

        // Waits for the colour tween to disable itself at the end of its forward play, reverses
        // it, waits again, then snaps the scale back to its start.
        while (tc.enabled)
            yield return null;
        tc.PlayReverse();
        while (tc.enabled)
            yield return null;
        ts.ResetToBeginning();
    }

    /// <summary>
    /// 隐藏 BuyDialog 窗口
    /// </summary>
    public static void Hide()
    {
        if (instance != null)
            instance.gameObject.SetActive(false);
    }

    /// <summary>
    /// 展示 BuyDialog 窗口
    /// </summary>
    /// <param name="iconName">图标名称</param>
    /// <param name="title">购买内容简介(不用价格)</param>
    /// <param name="cost">花费 多少钱</param>
    /// <param name="total">当前共有数量</param>
    /// <param name="desc">说明</param>
    /// <param name="cb">回调</param>
    public static void Show(string iconName, string title, long cost, long total, string desc, OnBuyCallback cb)
    {
        if (instance == null)
            return;

        instance.iconSprite.spriteName = iconName;
        instance.iconSprite.MakePixelPerfect();
        instance.titleLabel.text = title;
        instance.costLabel.text = string.Format("需要派遣 {0} 个儿孙", Util.StrNumber(cost));
        instance.totalLabel.text = string.Format("当前共有：{0}", Util.StrNumber(total));
        instance.descLabel.text = desc;
        instance.cb = cb;
        // The stored cost is what the buy handler compares against Factory.Total.
        instance.cost = cost;
        instance.gameObject.SetActive(true);
    }
}

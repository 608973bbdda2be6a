/*
 * Shows a recharge dialog and starts a native Android charge. The in-game reward arrives later
 * through MM's static payment event, handled by OnFinishCharge. Below one trillion the reward
 * equals the current total, which doubles it; above that it is a flat one trillion. Update
 * rewrites the description every frame using the same threshold.
 */
using UnityEngine;

public class ChargeDialog : MonoBehaviour
{
    /// <summary>
    /// 实例
    /// </summary>
    private static ChargeDialog instance;

    /// <summary>
    /// 解释
    /// </summary>
    public UILabel descLabel;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public Button closeBtn;

    /// <summary>
    /// 充值按钮
    /// </summary>
    public Button submitBtn;

    /// <summary>
    /// 打开按钮
    /// </summary>
    public Button openBtn;

    void Awake()
    {
        instance = this;
        // The handler is on a static event, so a completed payment is credited even while the
        // dialog is hidden.
        MM.onFinishPendingTransaction += OnFinishCharge;
        Hide();
        //关闭
        closeBtn.eClick += target =>
        {
            Hide();
        };
        //充值
        submitBtn.eClick += target =>
        {
            // The charge result is asynchronous, so the dialog hides at once without waiting for
            // payment.
            OnCharge();
            Hide();
        };
        //打开
        openBtn.eClick += target =>
        {
            Show();
        };
    }

    void Update()
    {
        //解释本身充值
        if (Factory.Total <= 1000000000000)
            descLabel.text = string.Format("当前有{0}个儿孙\n花费 {1} 可让当前儿孙翻倍", Util.StrNumber(Factory.Total), "6¥");
        else
            descLabel.text = string.Format("当前有{0}个儿孙\n花费 {1} 可让当前儿孙增加1万亿", Util.StrNumber(Factory.Total), "6¥");
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public static void Hide()
    {
        if (instance != null)
        {
            instance.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示
    /// </summary>
    public static void Show()
    {
        if (instance == null)
            return;
        instance.gameObject.SetActive(true);
    }

    /// <summary>
    /// 发起 充值请求
    /// </summary>
    private void OnCharge()
    {
        AndroidJavaClass mainActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = mainActivity.GetStatic<AndroidJavaObject>("currentActivity");
        // Calls the current activity's "charge" method with a fresh GUID string and the integer 1.
        jo.Call("charge", System.Guid.NewGuid().ToString(), 1);
    }

    /// <summary>
    /// 处理充值完成操作
    /// </summary>
    /// <param name="sku">商品标识</param>
    /// <param name="count">数量</param>
    private void OnFinishCharge(string sku, int count)
    {
        long gain = 0;
        // With Total 5e11 the gain is 5e11, which doubles it; with Total 3e12 the gain is capped
        // at 1e12.
        if (Factory.Total <= 1000000000000)
            gain = Factory.Total;
        else
            gain = 1000000000000;

        // The gain goes into HistoryCount, not Total.
        Factory.HistoryCount += gain;

        // An analytics failure is only logged, so the reward message below still shows.
        try
        {
            //统计充值
            Debug.Log("******************************OnFinishCharge");
            DCVirtualCurrency.OnChargeOnlySuccess(6, "CNY", Ad.Channel);
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }
        MessageBox.Show(string.Empty, "提示", string.Format("您获得了{0}儿孙", gain), string.Empty);
    }
}

using UnityEngine;

public class DCVirtualCurrency
{
    private static string JAVA_CLASS = "com.dataeye.DCVirtualCurrency";
    /// <summary>
    /// Created once, when this class is first used, and shared by every call.
    /// </summary>
    private static AndroidJavaObject virtualCurrency = new AndroidJavaObject(JAVA_CLASS);

    /// <summary>
    /// 充值
    /// </summary>
    /// <param name="orderId">订单id</param>
    /// <param name="currencyAmount">充值金额</param>
    /// <param name="currencyType">充值币种, CNY代表人民币</param>
    /// <param name="paymentType">充值具体渠道</param>
    public static void OnCharge(string orderId, double currencyAmount, string currencyType, string paymentType)
    {
        // The order id here should match the one later passed to OnChargeSuccess.
        virtualCurrency.CallStatic("onCharge", orderId, currencyAmount, currencyType, paymentType);
    }

    /// <summary>
    /// 充值成功
    /// </summary>
    /// <param name="orderId">订单id</param>
    public static void OnChargeSuccess(string orderId)
    {
        virtualCurrency.CallStatic("onChargeSuccess", orderId);
    }

    /// <summary>
    /// 只携带充值金额,供不需要dataeye统计充值总次数，总金额，等详细数据，只需要比较总金额的渠道使用
    /// </summary>
    /// <param name="currencyAmount">充值金额</param>
    /// <param name="currencyType">充值币种, CNY代表人民币</param>
    /// <param name="paymentType">充值具体渠道</param>
    public static void OnChargeOnlySuccess(double currencyAmount, string currencyType, string paymentType)
    {
        // Sends only amount, currency and channel, with no order id.
        virtualCurrency.CallStatic("onChargeOnlySuccess", currencyAmount, currencyType, paymentType);
    }
}

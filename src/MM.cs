/*
 * Relays a native payment success to C# listeners. OnPaySuccess logs the transaction id and raises
 * the static event with an empty sku and a count of 1.
 */
using UnityEngine;

public class MM : MonoBehaviour
{
    ///mm回调（MM> MM计费点2； LT> 爱贝计费点2）
    public delegate void OnFinishPendingTransaction(string sku, int count);

    public static event OnFinishPendingTransaction onFinishPendingTransaction;

    public void OnPaySuccess(string r)
    {
        Debug.LogWarning("支付完成，交易id：" + r);
        if (onFinishPendingTransaction != null)
            onFinishPendingTransaction(string.Empty, 1);
    }
}

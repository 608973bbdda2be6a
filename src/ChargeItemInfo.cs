using UnityEngine;

/// <summary>
/// 充值项<br/>
/// 为充值列表中的0项<br/>
/// 用于根据当前使用的物品变化单价
/// </summary>
public class ChargeItemInfo : MonoBehaviour
{
    /// <summary>
    /// 充值说明
    /// </summary>
    public UILabel func;

    /// <summary>
    /// Same 10^12 threshold as ChargeDialog; keep this text in step with the reward computed there.
    /// </summary>
    void Update()
    {
        if (Factory.Total <= 1000000000000)
        {
            func.text = "儿孙数量翻倍";
        }
        else
        {
            func.text = "儿孙增加1万亿";
        }
    }
}

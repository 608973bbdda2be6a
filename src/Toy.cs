/*
 * Sells a stackable item whose count is static and saved under "toy_count". The cap is the largest
 * globalAdd among owned items of type 宠物盒子, and each next unit costs 100 times 10 to the power of
 * the count. A click or OnClick opens BuyDialog with OnBuy as the callback, and OnBuy reopens it
 * at the next price until the cap is reached.
 */
using UnityEngine;

public class Toy : MonoBehaviour
{
    public UILabel currLabel;
    public UILabel maxLabel;

    private static Toy instance;

    void Awake()
    {
        instance = this;

        GetComponent<Button>().eClick += delegate(GameObject target)
        {
            if (count >= MaxCount)
            {
                // At the cap, a notice appears only while the cap is below 10; from 10 on, the
                // click does nothing.
                if (MaxCount >= 10)
                    return;
                MessageBox.Show("21040", "电击", "通过电池中的电量来自动电击智叟！", string.Empty);
                return;
            }
            BuyDialog.Show("21040", "电击", Cost, count, "通过电池中的电量来自动电击智叟！", OnBuy);
        };
    }

    public static void OnClick()
    {
        if (count >= MaxCount)
        {
            if (MaxCount >= 10)
                return;
            MessageBox.Show("21040", "电击", "通过电池中的电量来自动电击智叟！", string.Empty);
            return;
        }
        BuyDialog.Show("21040", "电击", Cost, count, "通过电池中的电量来自动电击智叟！", OnBuy);
    }

    void OnEnable()
    {
        Redraw();
    }

    void Redraw()
    {
        currLabel.text = string.Format("X{0}", count);
        maxLabel.text = string.Format("（最大：{0}）", MaxCount);
    }

    private static int _count = 0;
    public static int count
    {
        get
        {
            return _count;
        }
        set
        {
            _count = value;
            if(instance != null)
                instance.Redraw();
            Lighting.Redraw();
        }
    }

    private static int MaxCount
    {
        get
        {
            // Items with count zero are skipped, so with none owned the cap is 0 and buying is
            // blocked; globalAdd is truncated to int.
            int max = 0;
            foreach (Item item in Factory.items.Values)
            {
                if (item.type != Item.TYPE.宠物盒子 || item.count == 0)
                    continue;
                if (item.globalAdd > max)
                    max = (int)item.globalAdd;
            }
            return max;
        }
    }

    private static long Cost
    {
        get
        {
            // A count of 0 costs 100, 1 costs 1,000, and 2 costs 10,000.
            return (long)(100 * Mathf.Pow(10, count));
        }
    }

    private static void OnBuy()
    {
        // Cost is read before count rises, so the price paid is the one shown: at count 2, 10,000
        // goes to HistoryCost and the next offer is 100,000.
        Factory.HistoryCost += Cost;
        count++;
        Operate.UpdateStoreFlag();
        if (MaxCount <= count)
        {
            BuyDialog.Hide();
            return;
        }

        BuyDialog.Show("21040", "电击", Cost, count, "通过电池中的电量来自动电击智叟！", OnBuy);
    }

    public static void Save()
    {
        PlayerPrefs.SetInt("toy_count", count);
    }

    public static void Restore()
    {
        count = PlayerPrefs.GetInt("toy_count", 0);
    }
}

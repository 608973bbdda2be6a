/*
 * Holds one shop item configured in the inspector, registered in Factory.items under its index on
 * Awake. Its owned count and new flag are restored from PlayerPrefs keys built from that index.
 * IsLock and Visial decide from activite whether it can be bought and shown: 无 needs nothing, 关卡物品
 * depends on a level's amount, and 前置物品 on another item found by name, with 豪宅 gated by 100 taps
 * instead.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
	public enum ACTIVITE
	{
        无,
        关卡物品,
		前置物品
	}

    public enum TYPE
    {
		点击物,
		增加部分产量,
		增加整体产量,
        宠物玩具,
        宠物盒子
    }

    public ACTIVITE activite;
    public TYPE type;
    public string itemName;
    public string preItem;
    public int level;
    public int preAmount = 1;
    public string spriteName;
    public int index;
    public float cost = 1;
    public float globalAdd = 1;
	public float click = 1;
    public int add = 1;

    public string desc;
    public string lockDesc;

	[HideInInspector]
	public long count;

    public bool isNew = true;

    void Awake()
    {
		Restore();

		// A duplicate index is logged and not registered, though the item still restored from the
		// same keys as the first.
		if (Factory.items.ContainsKey(index))
		{
			Debug.LogError(string.Format("{0}和{1}的index重复了", itemName, Factory.items[index].itemName));
		} else {
			Factory.items.Add(index, this);
		}

        // Items with no unlock need are owned from the start, except the one named battery.
        if (activite == ACTIVITE.无 && !itemName.Equals("5号电池"))
        {
            count = 1;
        }
    }

	public void Save()
	{
		// The count is stored as int, since PlayerPrefs keeps 32-bit integers.
		PlayerPrefs.SetInt(Key + "_count", (int)count);
        PlayerPrefs.SetInt(Key + "_new", isNew ? 1 : 0);
        }

    public void Restore()
    {
		count = PlayerPrefs.GetInt(Key + "_count", 0);
		isNew = PlayerPrefs.GetInt(Key + "_new", 1) == 1;
        }

    public bool IsLock
	{
		get
		{
			//无解锁需求和已购买不锁定
			if (activite == ACTIVITE.无 || count > 0)
			{
				return false;
            }
			switch (activite)
			{
				case ACTIVITE.关卡物品:
                    // Locked until the level's amount reaches preAmount: preAmount 3 with amount 2
                    // stays locked.
                    return Factory.GetLevelAmount(level) < preAmount;
                case ACTIVITE.前置物品:
                    //销售部先手动点击100次
					if (itemName.Equals("豪宅"))
					{
						return Stat.clickTimes < 100;
					}
					return PreItem.count == 0;
				default:
                    return true;
			}
		}
	}

	//是否可见
	public bool Visial {
		get {
			//无解锁需求和已购买不锁定
			if (activite == ACTIVITE.无 || count > 0 )
			{
				return true;
            }

			//关联物品如果解锁直接显示
			if (activite == ACTIVITE.关卡物品)
			{
				return Factory.IsOpen(level);
			}

			//前置物品判断要是未解锁则隐藏
			if (activite == ACTIVITE.前置物品)
			{

				//销售部先手动点击100次
				if (itemName.Equals("豪宅"))
				{
					return true;
				}

				// Other prerequisite items show only once unlocked, while 豪宅 shows even while
				// locked.
				if (IsLock)
				{
					return false;
				}
			}

			return true;
		}
	}


	public Item PreItem
	{
		get {
			if (string.IsNullOrEmpty(preItem))
			{
				return null;
			}
			// Linear search by itemName; the first match wins.
			foreach (Item item in Factory.items.Values)
			{
				if (preItem.Equals(item.itemName))
				{
					return item;
				}
			}
			Debug.LogWarning(string.Format("找到{0}的前置物品：{1}", itemName, preItem));
			return null;
		}
	}

    private string Key {
		get
		{
			// Index 7 gives "item_7", so its saves use item_7_count and item_7_new.
			return string.Format("item_{0}", index);
        }
	}
}

/*
 * Keeps the gold economy as static state, deriving the total on demand from taps, banked history
 * and the current rate times the time since it last changed, minus spending and amounts eaten.
 * Levels and Items register themselves in the static dictionaries, and CurrSpeed sums the levels'
 * speeds. UpdateSpeed banks elapsed production into HistoryCount whenever that sum changes, so a
 * new rate counts only from then on. The component runs two loops: one spawns workers at the
 * production rate through GameUI.New, the other trims workers beyond the visible limit. Save and
 * Restore persist the counters through PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Factory : MonoBehaviour
{
	private static Factory instance;

	/// <summary>
	/// Indexed by level 0–10 in MaxVisual, where counts[0] is a base always included, so it needs
	/// at least 11 entries.
	/// </summary>
	public int[] counts;
	/// <summary>
	/// 手动点击的次数
	/// </summary>
	public static long ManualCount = 0;
	/// <summary>
	/// 历史消费
	/// </summary>
	public static long HistoryCost = 0;

	/// <summary>
	/// 智叟吃掉的
	/// </summary>
	public static long EatCost = 0;

	public static double PreSpeed = -1;
	/// <summary>
	/// Time.time when PreSpeed last took effect.
	/// </summary>
	public static float time = 0;
	/// <summary>
	/// 上一次修改升级后的历史数量
	/// </summary>
	public static long HistoryCount = 0;

	public static Dictionary<int, Level> levels = new Dictionary<int, Level>();
	public static Dictionary<int, Item> items = new Dictionary<int, Item>();


	/// <summary>
	/// 该场地吸引力被道具影响,包括敌人是按照此值计算的
	/// </summary>
	public static Dictionary<int, int> levelAdds = new Dictionary<int, int>();


	/// <summary>
	/// Base count plus the counts of levels with amount above 0, halved with integer division when
	/// HighFrame is off: 10 + 5 + 5 = 20 becomes 10. It reads instance, so Awake must have run.
	/// </summary>
	public static int MaxVisual {
		get {
			int max = instance.counts[0];

			for (int level = 1; level <= 10; level++)
			{
				if (!levels.ContainsKey(level))
				{
					continue;
				}
				if (levels[level].amount > 0)
				{
					//加上打开的场景值
					max += instance.counts[level];
				}
			}

			if (!GameUI.HighFrame)
			{
				max /= 2;
			}

			return max;
		}
	}

	public GameUI game;

	//已有产量x/s
	public static double CurrSpeed {
		get {
			double s = 0;
			for (int level = 1; level <= 10; level++)
			{
				if (!levels.ContainsKey(level))
				{
					continue;
				}
				s += levels[level].Speed;
			}
			return s;
		}
	}

	/// <summary>
	/// 目前黄金总数
	/// </summary>
	public static long Total {
		get { 
			// With 50 taps, HistoryCount 1000, 10 s at 3 per second, 200 spent and 30 eaten: 50 +
			// 1000 + 30 - 200 - 30 = 850. The production part is truncated toward zero.
			long count =  ManualCount + HistoryCount + (long)((Time.time - time) * PreSpeed) - HistoryCost - EatCost;
			// Each read also raises the recorded peak in Stat.maxPeople.
			if (Stat.maxPeople < count)
			{
				Stat.maxPeople = count;
			}
			return count;
		}
	}

	public static void UpdateSpeed()
	{
		if (CurrSpeed == PreSpeed)
		{
			return;
		}
		
		// Banks production at the old rate before switching; if this does not run when a level's
		// speed changes, the new rate applies back to the previous switch.
		HistoryCount += (long)((Time.time - time) * PreSpeed);
		time = Time.time;
		PreSpeed = CurrSpeed;
	}

	void Awake()
	{
		instance = this;
		Restore();
		PreSpeed = CurrSpeed;
		time = Time.time;
	}

	void Start()
	{
		InitLevelAdd();
		PreSpeed = CurrSpeed;
		time = Time.time;
		StartCoroutine(Product());
		StartCoroutine(AutoDelete());
	}

	public static void Save()
	{
		// Same banking as UpdateSpeed but unconditional, so the saved HistoryCount includes
		// production up to now.
		HistoryCount += (long)((Time.time - time) * PreSpeed);
		time = Time.time;
		PreSpeed = CurrSpeed;

		// Stored as strings because PlayerPrefs has no 64-bit integer type.
		PlayerPrefs.SetString("manual_count", ManualCount.ToString());
		PlayerPrefs.SetString("history_cost", HistoryCost.ToString());
		PlayerPrefs.SetString("eat_cost", EatCost.ToString());
		PlayerPrefs.SetString("history_count", HistoryCount.ToString());
		foreach (Level item in levels.Values)
		{
			item.Save();
		}

		foreach (Item item in items.Values)
		{
			item.Save();
		}
		PlayerPrefs.Save();
	}

	public static void Restore()
	{
		ManualCount = System.Convert.ToInt64(PlayerPrefs.GetString("manual_count", "0"));
		HistoryCost = System.Convert.ToInt64(PlayerPrefs.GetString("history_cost", "0"));
		EatCost = System.Convert.ToInt64(PlayerPrefs.GetString("eat_cost", "0"));
		HistoryCount = System.Convert.ToInt64(PlayerPrefs.GetString("history_count", "0"));
	}

	/// <summary>
	/// 按照不同速度产生员工
	/// </summary>
	/// <returns>The product.</returns>
	private IEnumerator Product()
	{
		while (true)
		{

			// Polls every frame while there is no production or the game view is inactive.
			if (CurrSpeed == 0 || !game.gameObject.activeInHierarchy)
            { 
				yield return null;
                continue;
			}

            // One worker per unit of speed, never faster than 0.2 s, nor than 0.8 s on low-end
            // devices: speed 2 gives 0.5 s, or 0.8 s when IsLow.
            float t = (float)(1 / CurrSpeed);
            if (t < 0.2f)
            {
                t = 0.2f;
			}
			if (FrameControl.IsLow && t < 0.8f)
			{
				t = 0.8f;
			}
			yield return new WaitForSeconds(t);

            game.New();
		}
	}

	/// <summary>
	/// 超出了最大可见数量则每0.5秒删除多出的部分
	/// </summary>
	/// <returns>The delete.</returns>
	private IEnumerator AutoDelete()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.5f);
			// The visible limit is the smaller of MaxVisual and the gold total, so with 5 gold at
			// most 5 workers stay; each Delete call may remove none.
			if (PersonPool.Count <= (int)Mathf.Min(MaxVisual, Total))
			{
				continue;
			}
			int less = PersonPool.Count - (int)Mathf.Min(MaxVisual, Total);
            while (less > 0)
            {
                GameUI.instance.Delete();
                less--;
            }
		}
	}

	/// <summary>
	/// Largest globalAdd among owned 点击物 items, never below 1; the values are compared, not
	/// multiplied.
	/// </summary>
	public static double GlobalAdd {
		get {
			double add = 1;
			foreach (Item item in items.Values)
			{
				if (item.type != Item.TYPE.点击物)
				{
					continue;
				}
				//没有购买
				if (item.count == 0)
				{
					continue;
				}
				if (add < item.globalAdd)
				{
					add = item.globalAdd;
				}
			}
			//影响最后的结算
			return add;
		}
	}

	/// <summary>
	/// Largest click value among owned 点击物 items, truncated to long; GameUI.Redraw maps its values
	/// to house sprites.
	/// </summary>
	public static long ManualSpeed {
		get
		{
			long count = 1;
			foreach (Item item in items.Values)
			{
				if (item.type != Item.TYPE.点击物)
				{
					continue;
				}
				//没有购买
				if (item.count == 0)
				{
					continue;
				}
				if (count < item.click)
				{
					count = (long)item.click;
				}
			}

            return count;
		}
	}

	/// <summary>
	/// Rebuilt from scratch each call: for each level, the largest add among owned 增加部分产量 items
	/// tied to it, else 1; items adding 2 and 3 give 3.
	/// </summary>
	public static void InitLevelAdd()
	{
		//给每个场景增加属性，重置为1
		for (int level = 1; level <= 10; level++)
		{
			levelAdds[level] = 1;
			foreach (Item item in items.Values)
			{
				if (item.type != Item.TYPE.增加部分产量)
				{
					continue;
				}
				if (item.count <= 0)
				{
					continue;
				}
				if (item.level != level)
				{
					continue;
				}
				
				if (item.add > levelAdds[level])
				{
					levelAdds[level] = item.add;
				}
			}
		}
	}

	public static bool IsOpen(int level)
	{
		return GetLevelAmount(level) > 0 ;
	}

    /// <summary>
    /// The dictionary indexer throws if the level was never registered; TotalOpen asks for levels
    /// 1–10.
    /// </summary>
    public static long GetLevelAmount(int level)
	{
		return levels[level].amount;
	}

	public static int TotalOpen
	{
		get
		{
			int total = 0;
			for (int level = 1; level <= 10; level++)
			{
				if (IsOpen(level))
				{
					total++;
				}
			}
			return total;
		}
	}
}

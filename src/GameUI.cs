/*
 * Builds and drives the main play view, laying out one panel per configured level, turning house
 * taps into gold and new workers, and spawning or removing pooled workers for Factory. HighFrame
 * starts on unless the device is low-end, and CheckHigh turns it off for good after six straight
 * seconds at 20 fps or less, halving Factory.MaxVisual. Redraw picks the house sprite from the
 * current tap value and redraws every level panel.
 */
using UnityEngine;
using System.Collections;

public class GameUI : MonoBehaviour
{
	public Button house;

	public Vector3 outPos;
	public GameObject personPrefab;

	//场景容器
	public Transform root;

	//场景预设
	public GameObject levelPrefab;

	public static GameUI instance;

	/// <summary>
	/// 从左边走的区域，即去下面右边草地上玩的对象
	/// </summary>
	public Rect rect = new Rect(0,-101, 0,-395);

	public static bool HighFrame = true;

	void Awake()
	{
        if (FrameControl.IsLow)
        {
			HighFrame = false;
		}
		instance = this;
		house.eClick += delegate(GameObject target)
		{
			OnHouse();
		};

		rect.x = -Util.Width / 2;
        rect.width = Util.Width / 2;

		Debug.Log("显示范围：" + rect);

		// Must follow setting instance, because PersonPool.Init reads
		// GameUI.instance.personPrefab.
		PersonPool.Init(root);
    }

    void Start()
    {
		for (int level = 1; level <= 10; level++)
		{
			if (!Factory.levels.ContainsKey(level))
			{
				Debug.LogWarning(string.Format("场景{0}没有配置信息", level));
				continue;
			}

			// Panels stack 198 units apart downward, so level 3 sits 396 below the first.
			float y = (level -1) * 198;
			GameObject go = Util.InstantiateLayer(levelPrefab, this.transform);
			go.name = "level" + level;
			go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y - y, go.transform.localPosition.z);

			LevelInfo info = go.GetComponent<LevelInfo>();
			info.level = Factory.levels[level];
			info.Redraw();
			if (level == 1)
			{
				NewBie.arraw1 = info.arraw;
                NewBie.Redraw();

			}
		}

        Redraw();
     

    }

    void OnEnable()
    {
        // Checks run only while high-frame mode is on; once it is switched off they never restart.
        if (!HighFrame)
        {
			return;
        }
		StartCoroutine(CheckHigh());
    }

	private IEnumerator CheckHigh()
	{
        while (true)
        {
            //判断6秒内每秒帧率是否都不高于20帧
            bool isLow = true;
            // Any second above 20 fps ends the window early; the loop then waits 3 s and starts a
            // fresh six-second window.
            for (int i = 0; i < 6; i++)
            {
                yield return new WaitForSeconds(1);
                if (FrameControl.frame > 20)
                {
                    isLow = false;
                    break;
                }
            }

            if (isLow)
            {
                HighFrame = false;
                instance.Redraw();
                yield break;
            }
            else
            {
                yield return new WaitForSeconds(3);
            }
        }

	}

	/// <summary>
	/// 刷新房屋和各场景的显示
	/// </summary>
	public void Redraw()
	{
		UISprite sprite = house.GetComponent<UISprite>();
		long count = Factory.ManualSpeed;
		// Only the tap values 1, 20, 400, 10000 and 1000000 have house sprites; any other value
		// logs an error and keeps the previous sprite, which is still scaled.
		if (count == 1)
		{
			sprite.spriteName = "10000";
		} else if (count == 20)
		{
			sprite.spriteName = "10010";
		} else if (count == 400)
		{
			sprite.spriteName = "10020";
		} else if (count == 10000)
		{
			sprite.spriteName = "10030";
		} else if (count == 1000000) {
			sprite.spriteName = "10040";
		} else {
			Debug.LogError(count);
		}
		sprite.MakePixelPerfect();
		// Scales to 130% of the pixel-perfect size, rounding down.
		sprite.width = (int)(sprite.width * 1.3f);
		sprite.height = (int)(sprite.height * 1.3f);


		foreach (Transform item in this.transform)
		{
			LevelInfo info = item.GetComponent<LevelInfo>();
			if (info != null)
			{
				info.Redraw();
			}
		} 
	}

	/// <summary>
	/// 产生一个新的员工，非点击居中
	/// </summary>
	public void New(bool isClick = false)
	{
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        GameObject person = PersonPool.Pop(root);
        person.SetActive(true);

        if (!isClick)
        {
            // Count - 1 is the number already out before this one; once it reaches MaxVisual the
            // worker gets the status that Delete removes, and tapped workers get 出来就死掉 instead.
            person.GetComponent<Man>().Init(outPos, rect, PersonPool.Count - 1 >= Factory.MaxVisual ? Man.STATUS.正常出来 : Man.STATUS.正常居中);
		} else {
			//点击的如果投胎失败在地上，不进入删除的队列
			person.GetComponent<Man>().Init(outPos, rect, PersonPool.Count - 1 >= Factory.MaxVisual ? Man.STATUS.出来就死掉 : Man.STATUS.正常居中);
		}
        person.transform.localEulerAngles = Vector3.zero;
    }

	public void Delete()
	{
		// Only the first active child of root is examined, and it is removed only when in 正常出来, so
		// a call can remove nothing.
		foreach (Transform item in root)
		{
			if (item.gameObject.activeInHierarchy)
			{
				Man man = item.GetComponent<Man>();
                if (man.status == Man.STATUS.正常出来)
                {
                    man.StartCoroutine(man.Kill());
				}
                break;
            }
		}
	}

	/// <summary>
	/// 屋子点击,产生一个新的人
	/// </summary>
	private void OnHouse()
	{
		//点击次数增加
        Factory.ManualCount += Factory.ManualSpeed;

        Stat.clickTimes++;
		//第一次点击时记录时间
		if (Stat.clickTimes == 1)
		{
			Stat.dt = System.DateTime.Now;
		}

		New(true);

		// The floating label shows the same tap value just added to ManualCount.
		HpCtr.Play(house.transform, Factory.ManualSpeed);

		// At 15 taps the tutorial moves from the house step to the add step.
		if (Stat.clickTimes >= 15 && NewBie.step == NewBie.CLICK_HOUSE)
		{
			Operate.UpdateStoreFlag();
        
            NewBie.step = NewBie.CLICK_ADD;
		}

		// At 100 taps 豪宅 unlocks and the tutorial points at the store.
		if (Stat.clickTimes >= 100 && NewBie.step == NewBie.EMPTY2)
		{
			Operate.UpdateStoreFlag();
			NewBie.step = NewBie.CLICK_STORE;
		}
	}

    void LateUpdate()
    {
		// Refreshes depth for every listed worker after this frame's movement.
		foreach (Man man in Man.mans)
		{
			man.UpdateDepth();
		}
    }

}

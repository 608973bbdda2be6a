/*
 * Runs a roaming creature that now and then appears on the play field, wanders, and bites
 * repeatedly into the gold total until a tap or a toy drives it off. Product checks on a timer
 * and, when chance and factory state allow, sets the static eating and visiual flags and starts
 * Appear. Appear fades in and takes one walk, then hands off to Eat, which runs up to ten
 * bite-and-move rounds before Disappear. A tap or an available Toy calls AutoFuck, whose Restart
 * stops every running coroutine and restarts Product before Play runs and ends in a rewarded
 * Disappear. Update and LateUpdate keep the sprite and speech bubble in step with the game state.
 */
using UnityEngine;
using System.Collections;
using System;

public class Eater : MonoBehaviour {
	private UISprite sprite;
	/// <summary>
	/// Say picks an entry with Random.Range(0, Length), so this needs at least one entry whenever
	/// Say can run.
	/// </summary>
	public string[] sayContent;

	public UILabel say;

	/// <summary>
	/// Vertical band for spawn points and walk targets; the integer Random.Range at spawn excludes
	/// maxY, while the later clamps allow it.
	/// </summary>
	public int minY = -260;
	public int maxY = -30;
	/// <summary>
	/// Walk speed in local units per second; each tween lasts distance / speed, so 100 units at 80
	/// takes 1.25 s.
	/// </summary>
	public float speed = 80;

	/// <summary>
	/// Seconds between spawn checks in Product.
	/// </summary>
	public float deltaTime = 20;
	/// <summary>
	/// Spawn chance in percent per check: Random.Range(0, 100) yields 0–99, and only values below
	/// ratio pass, so 40 gives 40 chances in 100.
	/// </summary>
	public int ratio=40;
	/// <summary>
	/// Two frames per type at (type-1)*2 and (type-1)*2+1, so type 3 uses entries 4 and 5; all
	/// three tables hold five pairs for types 1–5.
	/// </summary>
	private string[] moveSprites = new string[] { "30010_1","30010_2",
		"30020_1","30020_2",
		"30030_1","30030_2",
		"30040_1","30040_2",
		"30050_1","30050_2"};

	private string[] killSprites = new string[] { "30011_2","30011_3",
		"30021_1","30021_2",
		"30031_1","30031_2",
		"30041_1","30041_2",
		"30051_1","30051_2"
	};

	private string[] fuckSprites = new string[] { "30012_1","30012_2",
		"30022_1","30022_2",
		"30032_1","30032_2",
		"30042_1","30042_2",
		"30052_1","30052_2"};

	private DIR dir = DIR.左;

	/// <summary>
	/// Shared flag, true while the creature is out to eat; Product won't spawn while it is set and
	/// taps are ignored while it is false.
	/// </summary>
	public static bool eating = true;

	/// <summary>
	/// Desired visibility; Update copies it into sprite.enabled only while the game state is
	/// active.
	/// </summary>
	public static bool visiual = false;

	/// <summary>
	/// Type 1–5 picked in Product; it selects the sprite pairs and the entry in costs.
	/// </summary>
	private int type = 1;

	/// <summary>
	/// Per-mille of the gold total taken per bite, by type: type 2 on a total of 10000 takes 10000
	/// * 18 / 1000 = 180.
	/// </summary>
	private static  int[] costs = new int[] { 12,18,25,30,35};

	void Awake()
	{
		sprite = GetComponent<UISprite>();

		// StopEat hides the sprite, clears both flags and restarts the spawn loop through Restart.
		StopEat();
		Restart();

		// Taps count only while the creature is eating and visible.
		GetComponent<Button>().eClick += delegate(GameObject target) {
			if (!eating || !sprite.enabled) {
				return;
			}
			//记录手动驱赶次数
			Stat.manulFuck ++;
			AutoFuck();
		};
	}
	void Start()
	{
		// A tutorial left waiting at the tap step falls back to the idle step, so Product can
		// raise it again when the creature next appears.
		if (NewBie.step == NewBie.CLICK_FUCK) {
			NewBie.step = NewBie.EMPTY1;
		}
	}
	

	/// <summary>
	/// 被驱赶
	/// </summary>
	private void AutoFuck()
	{
		// Clears the worker flag that Eat set.
		Operate.EatFlag(false);
		eating = false;

		// Restart must run before Play starts, because its StopAllCoroutines would otherwise stop
		// Play too; it ends Appear, Move and Eat and starts Product again.
		Restart();
		StartCoroutine(Play());
		// Three taps in total move the tutorial on; fewer return it to idle until the next
		// appearance.
		if (NewBie.step == NewBie.CLICK_FUCK) {
            //手动驱赶三次,引导结束
            if (Stat.manulFuck >= 3)
            {
                NewBie.step = NewBie.EMPTY2;
			} else {
				NewBie.step = NewBie.EMPTY1;
			}
		}
	}

	/// <summary>
	/// 停用
	/// </summary>
	private void StopEat()
	{
		SoundPlay.Background();

		eating = false;
		sprite.enabled = false;
		visiual = false;

		// Restart also stops every running coroutine, including the Disappear that calls this at
		// its end.
		Restart();
	}

	/// <summary>
	/// 取消所有协程
	/// </summary>
	private void Restart()
	{   
		// Hides the bubble and halts any walk tween so a cancelled walk does not keep moving the
		// object.
		say.transform.parent.gameObject.SetActive(false);
		GetComponent<TweenPosition>().enabled = false;

		// Stops both name-started and enumerator-started coroutines, so Product must be started
		// again right after.
		StopAllCoroutines();

		StartCoroutine(Product());
	}

	void Update()
    {
		// Outside the game state the sprite and bubble are hidden each frame while visiual stays
		// untouched, so the creature returns when the state does.
		if (Operate.State != Operate.STATE.游戏) {
			say.transform.parent.gameObject.SetActive(false);
			sprite.enabled = false;
			return;
		}
		sprite.enabled = visiual;
	}

	void LateUpdate()
	{
		if (!sprite.enabled) {
			return;
		}
		// Depth rises as the creature moves down so lower objects draw in front; y = -100 with
		// height 80 gives depth 180.
		sprite.depth = -(int)(transform.localPosition.y) + sprite.height;
		say.transform.parent.localPosition = new Vector3(transform.localPosition.x,
		                                                 transform.localPosition.y + 100,
		                                                 transform.localPosition.z);
	}


	private IEnumerator Product()
	{
		while (true) {
			// Waiting first means at most one spawn check per deltaTime seconds.
			yield return new WaitForSeconds(deltaTime);
            // No spawn without production or with under 2 gold.
            if (Factory.CurrSpeed == 0 || Factory.Total <2)
            {
                continue;
            }
			if (UnityEngine.Random.Range(0, 100) >= ratio)
			{
				continue;
			} 
			// Never spawns while an appearance is already visible or eating.
			if (sprite.enabled || eating)
			{
				continue;
			} 

			// Open levels cap the type: 1–2 open allow type 1 only, 3–4 up to 2, 5–6 up to 3, 7–8
			// up to 4, more up to 5; Range(1, max + 1) includes max for integers.
			int open = Factory.TotalOpen;
			int max = 1;
			if (open <=2 ) {
				max = 1;
			} else if (open <= 4) {
				max = 2;
			} else if (open <= 6) {
				max = 3;
			} else if (open <= 8) {
				max = 4;
			} else {
				max = 5;
			}

			type = UnityEngine.Random.Range(1, max +1);
			Debug.Log("开始出现智叟");
			//记录智叟每次出现
			LastFuck.New(type);
			//播放声音
			SoundPlay.Eat();
			//显示智叟
			visiual = true;
			sprite.enabled = Operate.State == Operate.STATE.游戏;//不然会出现在最前面
			//让出工厂员工
			eating = true;

			// Appear runs alongside this loop, which keeps skipping checks while eating stays
			// true.
			StartCoroutine("Appear");

			if (NewBie.step == NewBie.EMPTY1) {
				NewBie.step = NewBie.CLICK_FUCK;
			}

		}
	}

	/// <summary>
	/// 淡出消失，c大于0时显示驱赶奖励
	/// </summary>
	private IEnumerator Disappear(long c = 0)
	{
		// Only a positive amount shows a reward label; Eat's own exit passes none.
		if (c > 0)
		{
			HpCtr.Play(transform, c);
		}

		if (NewBie.step == NewBie.CLICK_FUCK) {
			NewBie.step = NewBie.EMPTY1;
		}

		Operate.EatFlag(false);

		TweenAlpha ta = GetComponent<TweenAlpha>();
		// Reverses the fade-in that Appear played, then waits until the tween disables itself at
		// the end.
		ta.PlayReverse();
		while (ta.enabled)
		{
			yield return null;
		}

		// StopEat restarts via Restart, which stops this coroutine as well; it is the last step,
		// so nothing is cut short.
		StopEat();
		
	}

	private IEnumerator Appear()
	{
		//记录智叟吃人次数
		Stat.eatTimes ++;
		// Idle frame of the current type.
		sprite.spriteName = moveSprites[(type -1)*2];
		sprite.MakePixelPerfect();

		int y = UnityEngine.Random.Range(minY, maxY);
		// Keeps x 20 units inside ±Util.Width / 2; a width of 720 gives -340 to 339.
		int x = UnityEngine.Random.Range(20 - Util.Width /2, Util.Width / 2 -20);
		transform.localPosition = new Vector3(x, y , 0);

		TweenAlpha ta = GetComponent<TweenAlpha>();
		// Reset so each appearance fades in from the start.
		ta.ResetToBeginning();
		ta.PlayForward();
		while (ta.enabled)
		{
			yield return null;
		}


		//等待x秒闲逛
		yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 2f));

		// Walk target lies up to 100 units away on each axis, clamped to the same area used for
		// spawning.
		int x1 = x + UnityEngine.Random.Range(-100, 100);
		x1 = Math.Max(- Util.Width / 2 + 20, x1);
		x1 = Math.Min(Util.Width /2 - 20 , x1);
		int y1 = y + UnityEngine.Random.Range(-100, 100);
		y1 = Math.Max(minY, y1);
		y1 = Math.Min(maxY, y1);

		TweenPosition tp = GetComponent<TweenPosition>();
		Vector3 now = transform.localPosition;
		Vector3 to = new Vector3(x1, y1 , 0);
		tp.from = now;
		tp.to = to;
		// A 200-unit walk at speed 80 lasts 2.5 s.
		tp.duration = Vector3.Distance(now, to) / speed;
		tp.ResetToBeginning();
		tp.PlayForward();
		//播放走路，修改方向
		SetDir(tp.to);

		// Move swaps frames until the tween disables itself, then is stopped by name.
		StartCoroutine("Move");

		while (tp.enabled)
		{
			yield return null;
		}

		StopCoroutine("Move");
		sprite.spriteName = moveSprites[(type -1)*2];
		sprite.MakePixelPerfect();

		// Eating only begins if nothing cleared the flag during the walk.
		if (eating)
		{
			StartCoroutine("Eat");
		}
		
	}

	/// <summary>
	/// 移动时的动画
	/// </summary>
	/// <returns>The move.</returns>
	private IEnumerator Move()
	{
        while (true)
        {

			sprite.spriteName = moveSprites[(type - 1) * 2 + 1];
			sprite.MakePixelPerfect();
			yield return new WaitForSeconds(0.1f);
			sprite.spriteName = moveSprites[(type - 1) * 2];
			sprite.MakePixelPerfect();
			yield return new WaitForSeconds(0.1f);

		}
	}

	/// <summary>
	/// 吃人时的一套动画
	/// </summary>
	/// <returns>The eat.</returns>
	private IEnumerator Eat()
	{
		//让工厂员工走向智叟
		Operate.EatFlag(true);
		// Up to ten rounds, each a 1–2 s wait, a bite and a walk; afterwards it fades out with no
		// reward.
		int i = 0;

		while (i < 10)
		{
            //等待吃人
            yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 2f));
            //如果有玩具，则不吃
            if (Toy.count >0)
            {   
                // An owned toy drives the creature off instead of a bite, using up one toy; yield
                // break ends this coroutine at once.
                Debug.Log("开始自动驱赶"); 
                //记录自动驱赶次数
				Stat.autoFuck++ ;
                //记录小智叟状态
				Toy.count--; 
                LastFuck.AutoFuck();
                AutoFuck();
				yield break;
			}
			//有访客，吃人
			sprite.spriteName = killSprites[(type - 1) * 2];
			sprite.MakePixelPerfect();
			yield return new WaitForSeconds(0.5f);
			sprite.spriteName = killSprites[(type - 1) * 2 + 1];
			sprite.MakePixelPerfect();
			yield return new WaitForSeconds(0.5f);

			//减去生产黄金值
			long c = Factory.Total * costs[type -1] / 1000 ;
			Factory.EatCost += c;
			//记录此次吃掉的黄金
			LastFuck.AddKill(c);
			//记录吃掉的数量
			Stat.eats[type - 1] += c;

			// A negative amount shows as a red label.
			HpCtr.Play(transform, -c);

			yield return new WaitForSeconds(0.5f);

			//1/3概率说话
			if (UnityEngine.Random.Range(0, 3) == 1)
			{
				StartCoroutine(Say());
			}

			sprite.spriteName = moveSprites[(type - 1) * 2];
			sprite.MakePixelPerfect();
			yield return new WaitForSeconds(1);

			//换个位置，继续吃，记录吃人的次数
			TweenPosition tp = GetComponent<TweenPosition>();
			Vector3 now = transform.localPosition;
			// Same ±100 step and clamping as in Appear.
			int x1 = (int)now.x + UnityEngine.Random.Range(-100, 100);
			x1 = Math.Max(- Util.Width / 2 + 20, x1);
			x1 = Math.Min(Util.Width /2 - 20 , x1);
			int y1 = (int)now.y + UnityEngine.Random.Range(-100, 100);
			y1 = Math.Max(minY, y1);
			y1 = Math.Min(maxY, y1);
			//如果人数小于20，则坐在人数板凳上
			if (PersonPool.Count < 20)
			{
				x1 = UnityEngine.Random.Range(-30, 30);
				y1 = UnityEngine.Random.Range(-75, -110);
			}
			Vector3 to = new Vector3(x1, y1 , 0);
			tp.from = now;
			tp.to = to;
			tp.duration = Vector3.Distance(now, to) / speed;
			tp.ResetToBeginning();
			tp.PlayForward();
			//播放走路，修改方向
			SetDir(tp.to);

			StartCoroutine("Move");

			while (tp.enabled)
			{
				yield return null;
			}

			StopCoroutine("Move");
			sprite.spriteName = moveSprites[(type - 1) * 2];
			sprite.MakePixelPerfect();

			i++;
		}

		// Reached only after all ten rounds.
		StartCoroutine(Disappear());
	}

	/// <summary>
	/// 驱赶时的一套动画
	/// </summary>
	/// <returns>The play.</returns>
	private IEnumerator Play()
	{
        //播放生气音效
        SoundPlay.Fuck();

		Debug.Log("Start Play:" + sprite.enabled);
		eating = false;

		int i = 0;
		// Five 0.4 s cycles of the two drive-off frames; in the fifth, Disappear starts with a
		// reward of five seconds of production, so 12 per second gives 60.
		while (i < 5)
		{
			sprite.spriteName = fuckSprites[(type - 1) * 2];
			sprite.MakePixelPerfect();
			yield return new WaitForSeconds(0.2f);

			if (i == 4)
			{
				StartCoroutine(Disappear((long)(Factory.CurrSpeed * 5)));
			}

			sprite.spriteName = fuckSprites[(type - 1) * 2 + 1];
			sprite.MakePixelPerfect();
			yield return new WaitForSeconds(0.2f);

			i++;
		}

	}

	/// <summary>
	/// 吃人时随机显示智叟想法
	/// </summary>
	/// <returns>The say.</returns>
	private IEnumerator Say()
	{
		say.text = sayContent[UnityEngine.Random.Range(0, sayContent.Length)];

		// LateUpdate keeps the bubble 100 units above the creature while it shows.
		say.transform.parent.gameObject.SetActive(true);
		yield return new WaitForSeconds(2f);
		say.transform.parent.gameObject.SetActive(false);
	}


	private void SetDir(Vector3 to)
	{
		Vector3 now = transform.localPosition;
		// Faces right at normal scale and left by mirroring x; equal x counts as left. HpCtr.Play
		// checks this -1 scale to flip its label back.
		if (to.x > now.x)
		{
			dir = DIR.右;
			transform.localScale = new Vector3(1, 1, 1);
		} else {
			dir = DIR.左;
			transform.localScale = new Vector3(-1, 1, 1);
		}
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class Man : MonoBehaviour
{
	public enum STATUS
	{
		无,
		飞出去,
		出来就死掉,
		正常出来,
		待机,
		随机移动,
		死亡,
		正常居中
	}

	public static List<Man> mans = new List<Man>();

	public Man.STATUS status;

	private Vector3 pos;

	public Rect rect;

	private UISprite sprite;

	public bool isLevel;

	private ManType type;

	public float speed = 100f;

	public float time = 0.1f;

	private DIR dir = DIR.左;

	private IEnumerator AppearThenDisappear()
	{
		PersonPool.Count--;
		TweenPosition tp = base.GetComponent<TweenPosition>();
		tp.from = this.pos;
		// Random.Range(-120, -130) has its bounds reversed, so the y offset falls between -130 and
		// -120.
		tp.to = new Vector3(this.pos.x + UnityEngine.Random.Range(-150, 150), this.pos.y + UnityEngine.Random.Range(-120, -130), 0f);
		tp.duration = 0.8f;
		tp.ResetToBeginning();
		this.SetDir(tp.to);
		tp.PlayForward();
		base.StartCoroutine("Move");
		// The tween disables itself when finished, so this loop waits out the whole flight before
		// the man goes back to the pool.
		while (tp.enabled)
		{
			yield return null;
		}
		// The status is reset before Push so that the push in OnDisable does not fire a second
		// time for the same man.
		this.status = Man.STATUS.无;
		PersonPool.Push(base.gameObject);
		PersonPool.Count++;
		yield break;
	}

	public IEnumerator Kill()
	{
		this.status = Man.STATUS.死亡;
		PersonPool.Count--;
		base.StopCoroutine("AutoMove");
		TweenPosition tp = base.GetComponent<TweenPosition>();
		tp.from = base.transform.localPosition;
		// The target is 50 units beyond either screen edge, so the man leaves the view whichever
		// side is picked.
		tp.to = new Vector3((float)((UnityEngine.Random.Range(0, 2) == 0) ? (Util.Width + 50) : (-Util.Width - 50)), tp.from.y + (float)UnityEngine.Random.Range(-10, 10), 0f);
		// The duration is distance over speed, so the pace stays constant; for example 500 units
		// at speed 100 takes 5 seconds.
		tp.duration = Vector3.Distance(tp.from, tp.to) / this.speed;
		tp.ResetToBeginning();
		tp.PlayForward();
		while (tp.enabled)
		{
			yield return null;
		}
		this.status = Man.STATUS.无;
		PersonPool.Push(base.gameObject);
		PersonPool.Count++;
		yield break;
	}

	/// <summary>
	/// Each call chooses a fresh ManType from game progress, so a pooled object may come back as a
	/// different kind.
	/// </summary>
	public void Init(Vector3 pos, Rect rect, [Optional, DefaultParameterValue(Man.STATUS.正常出来)] Man.STATUS status)
	{
		this.type = ManType.New(Factory.TotalOpen, this.isLevel);
		this.status = status;
		this.pos = pos;
		this.rect = rect;
		this.sprite = base.GetComponent<UISprite>();
		this.sprite.spriteName = this.type.IdleSprite();
		this.Scale();
		base.transform.localPosition = pos;
		// The alpha starts at 0 and TweenAlpha fades it in; Die later plays the same tween in
		// reverse to fade it out.
		base.GetComponent<UISprite>().alpha = 0f;
		base.GetComponent<TweenAlpha>().ResetToBeginning();
		base.GetComponent<TweenAlpha>().PlayForward();
		if (status == Man.STATUS.出来就死掉)
		{
			base.StartCoroutine(this.AppearThenDisappear());
		}
		else if (status == Man.STATUS.飞出去)
		{
			base.StartCoroutine(this.FlyOut());
		}
		else
		{
			// The guard keeps a reused pooled instance from being listed twice.
			if (!Man.mans.Contains(this))
			{
				Man.mans.Add(this);
			}
			TweenPosition tp = base.GetComponent<TweenPosition>();
			tp.from = pos;
			tp.to = new Vector3(pos.x + (float)UnityEngine.Random.Range(-300, 300), pos.y + (float)UnityEngine.Random.Range(-60, -200), 0f);
			tp.duration = Vector3.Distance(tp.from, tp.to) / 160f;
			tp.ResetToBeginning();
			base.StartCoroutine("Move");
			// Level men keep the entry tween reset and unplayed, so they stay where they were
			// placed until AutoMove moves them.
			if (!this.isLevel)
			{
				tp.PlayForward();
			}
			this.SetDir(tp.to);
			// The stop before the start keeps two AutoMove loops from running at once.
			base.StopCoroutine("AutoMove");
			base.StartCoroutine("AutoMove");
		}
	}

	private void OnEnable()
	{
		if (this.status == Man.STATUS.正常出来)
		{
			base.StopCoroutine("AutoMove");
			base.StartCoroutine("AutoMove");
		}
	}

	/// <summary>
	/// A man disabled partway through an exit is still pushed back to the pool; the other statuses
	/// are not pushed here.
	/// </summary>
	private void OnDisable()
	{
		if (this.status == Man.STATUS.出来就死掉 || this.status == Man.STATUS.死亡 || this.status == Man.STATUS.飞出去)
		{
			PersonPool.Push(base.gameObject);
			PersonPool.Count++;
		}
	}

	private void SetDir(Vector3 to)
	{
		Vector3 localPosition = base.transform.localPosition;
		if (to.x > localPosition.x)
		{
			this.dir = DIR.右;
			// The sprite art faces left, so a negative x scale mirrors it to face right.
			base.transform.localScale = new Vector3(-1f, 1f, 1f);
		}
		else
		{
			this.dir = DIR.左;
			base.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	private void Scale()
	{
		this.sprite.MakePixelPerfect();
		if (this.type.type == 0)
		{
			this.sprite.width = (int)((float)this.sprite.width * 1.3f);
			this.sprite.height = (int)((float)this.sprite.height * 1.3f);
		}
	}

	public void UpdateDepth()
	{
		if (this.sprite != null)
		{
			// A lower y gives a higher depth, so men nearer the bottom of the screen draw over
			// those behind them.
			this.sprite.depth = -(int)base.transform.localPosition.y;
		}
	}

	private IEnumerator FlyOut()
	{
		PersonPool.Count--;
		TweenPosition tp = base.GetComponent<TweenPosition>();
		tp.from = this.pos;
		tp.to = new Vector3((float)((UnityEngine.Random.Range(0, 2) == 0) ? (Util.Width + 200) : (-Util.Width - 200)), this.pos.y + (float)UnityEngine.Random.Range(-250, -450), 0f);
		tp.duration = Vector3.Distance(tp.from, tp.to) / 160f;
		tp.ResetToBeginning();
		tp.PlayForward();
		base.StartCoroutine("Move");
		while (tp.enabled)
		{
			yield return null;
		}
		this.status = Man.STATUS.无;
		PersonPool.Push(base.gameObject);
		PersonPool.Count++;
		yield break;
	}

	private IEnumerator AutoMove()
	{
		TweenPosition tp = base.GetComponent<TweenPosition>();
		for (;;)
		{
			int isMove = UnityEngine.Random.Range(0, 2);
			bool flag = isMove == 0;
			if (flag)
			{
				yield return new WaitForSeconds((float)UnityEngine.Random.Range(0.3f, 2f));
			}
			else
			{
				Vector3 now = base.transform.localPosition;
				Vector3 to = now + new Vector3((float)UnityEngine.Random.Range(-200, 200), (float)UnityEngine.Random.Range(-60, 50), 0f);
				// Here rect.y is the top limit and rect.height the bottom limit of y, both in
				// local coordinates; they are not a Rect origin and size.
				bool flag2 = to.y >= this.rect.y;
				if (flag2)
				{
					to = new Vector3(to.x, this.rect.y - 10f, 0f);
				}
				bool flag3 = to.y <= this.rect.height;
				if (flag3)
				{
					to = new Vector3(to.x, this.rect.height, 0f);
				}
				bool flag4 = this.isLevel;
				if (flag4)
				{
					// Only level men are held between rect.x and rect.width.
					bool flag5 = to.x < this.rect.x;
					if (flag5)
					{
						to = new Vector3(this.rect.x, to.y, 0f);
					}
					bool flag6 = to.x > this.rect.width;
					if (flag6)
					{
						to = new Vector3(this.rect.width, to.y, 0f);
					}
				}
				tp.from = now;
				tp.to = to;
				tp.duration = Vector3.Distance(now, to) / this.speed;
				tp.ResetToBeginning();
				tp.PlayForward();
				this.SetDir(tp.to);
				base.StartCoroutine("Move");
				while (tp.enabled)
				{
					yield return null;
				}
				// Move loops forever, so it has to be stopped here, before the idle sprite is set.
				base.StopCoroutine("Move");
				this.sprite.spriteName = this.type.IdleSprite();
				this.Scale();
				bool flag7 = !this.isLevel;
				if (flag7)
				{
					// A man outside the level who strays 40 units past the x limits, or onto the y
					// limits, leaves the loop and dies.
					bool flag8 = to.x <= this.rect.x - 40f || to.x >= this.rect.width + 40f || to.y >= this.rect.y || to.y <= this.rect.height + 5f;
					if (flag8)
					{
						break;
					}
				}
				yield return new WaitForSeconds(this.type.IdleTime());
			}
		}
		base.StartCoroutine(this.Die());
		yield break;
	}

	private IEnumerator Move()
	{
		for (;;)
		{
			string[] sprites = this.type.MoveSprites();
			foreach (string s in sprites)
			{
				this.sprite.spriteName = s;
				this.Scale();
				// Cycles with more than two frames run at half the interval; for example the
				// four-frame COMMON walk changes frame every 0.05s when time is 0.1.
				yield return new WaitForSeconds((float)((sprites.Length <= 2) ? this.time : (this.time / 2f)));
			}
		}
	}

	private IEnumerator Die()
	{
		bool flag = this.isLevel;
		if (flag)
		{
			Debug.LogError("不应该走到这里来啊");
		}
		this.sprite.spriteName = this.type.DieSprite();
		this.Scale();
		yield return new WaitForSeconds(1f);
		TweenAlpha ta = base.GetComponent<TweenAlpha>();
		ta.PlayReverse();
		TweenPosition tp = base.GetComponent<TweenPosition>();
		tp.from = base.transform.localPosition;
		tp.to = new Vector3(tp.from.x, tp.from.y - 200f, 0f);
		tp.duration = ta.duration;
		tp.ResetToBeginning();
		tp.PlayForward();
		TweenRotation tr = base.GetComponent<TweenRotation>();
		tr.ResetToBeginning();
		tr.PlayForward();
		// The loop waits for all three tweens to finish before the man is pushed back to the pool.
		while (ta.enabled || tp.enabled || tr.enabled)
		{
			yield return null;
		}
		tr.ResetToBeginning();
		PersonPool.Push(base.gameObject);
		yield break;
	}
}

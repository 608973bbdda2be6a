/*
 * Drives one pooled on-screen figure from spawn to its return to PersonPool. Init picks a ManType,
 * fades the sprite in and branches on status: STATUS.出来就死掉 runs AppearThenDisappear, STATUS.飞出去
 * runs FlyOut, and every other status joins the static mans list and starts AutoMove. Every
 * movement path drives the shared TweenPosition and runs Move to cycle walk frames while it plays.
 * Coroutines are started by name so that StopCoroutine("AutoMove") and StopCoroutine("Move") can
 * stop them. The exit paths lower PersonPool.Count when they start and raise it again after
 * pushing the object back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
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

	/// <summary>
	/// Init adds a figure here only if it is not already listed, so reinitialising a pooled object
	/// adds no duplicate.
	/// </summary>
	public static List<Man> mans = new List<Man>();

	public STATUS status;

	/// <summary>
	/// Spawn point stored by Init; AppearThenDisappear and FlyOut tween from it, not from the
	/// current position.
	/// </summary>
	private Vector3 pos;

	/// <summary>
	/// AutoMove bounds: rect.y is the upper y limit, rect.height the lower y limit, and rect.x and
	/// rect.width the x limits.
	/// </summary>
	public Rect rect;

	private UISprite sprite;

	public bool isLevel;

	private ManType type;

	/// <summary>
	/// Units per second for AutoMove steps and Kill; each tween's duration is distance divided by
	/// this.
	/// </summary>
	public float speed = 100f;

	/// <summary>
	/// Seconds per walk frame in Move, halved for frame lists longer than two.
	/// </summary>
	public float time = 0.1f;

	private DIR dir = DIR.左;

	/// <summary>
	/// Plays a fixed 0.8 s hop from the spawn point, then sends the object back to the pool.
	/// </summary>
	private IEnumerator AppearThenDisappear()
	{
		PersonPool.Count--;
		TweenPosition tp = GetComponent<TweenPosition>();
		tp.from = pos;
		tp.to = new Vector3(pos.x + UnityEngine.Random.Range(-150, 150), pos.y + UnityEngine.Random.Range(-120, -130), 0f);
		tp.duration = 0.8f;
		tp.ResetToBeginning();
		SetDir(tp.to);
		tp.PlayForward();
		StartCoroutine("Move");
		while (tp.enabled)
		{
			yield return null;
		}
		status = STATUS.无;
		PersonPool.Push(gameObject);
		PersonPool.Count++;
	}

	/// <summary>
	/// Stops wandering and runs the figure off a random screen side at speed; for example, a target
	/// 690 units away at speed 100 takes 6.9 s.
	/// </summary>
	public IEnumerator Kill()
	{
		// With this status, OnDisable also pushes the object to the pool if it is disabled
		// mid-run.
		status = STATUS.死亡;
		PersonPool.Count--;
		StopCoroutine("AutoMove");
		TweenPosition tp = GetComponent<TweenPosition>();
		tp.from = transform.localPosition;
		// Random.Range(0, 2) yields 0 or 1, choosing the right or left edge 50 units past
		// Util.Width; y jitters by -10 to 9.
		tp.to = new Vector3(UnityEngine.Random.Range(0, 2) == 0 ? Util.Width + 50 : -Util.Width - 50, tp.from.y + UnityEngine.Random.Range(-10, 10), 0f);
		tp.duration = Vector3.Distance(tp.from, tp.to) / speed;
		tp.ResetToBeginning();
		tp.PlayForward();
		while (tp.enabled)
		{
			yield return null;
		}
		status = STATUS.无;
		PersonPool.Push(gameObject);
		PersonPool.Count++;
	}

	/// <summary>
	/// Must run before any movement, since it sets type and sprite that Move, Scale and AutoMove
	/// read.
	/// </summary>
	public void Init(Vector3 pos, Rect rect, STATUS status = STATUS.正常出来)
	{
		type = ManType.New(Factory.TotalOpen, isLevel);
		this.status = status;
		this.pos = pos;
		this.rect = rect;
		sprite = GetComponent<UISprite>();
		sprite.spriteName = type.IdleSprite();
		// Scale follows the sprite change because MakePixelPerfect sizes to the sprite just set.
		Scale();
		transform.localPosition = pos;
		GetComponent<UISprite>().alpha = 0f;
		GetComponent<TweenAlpha>().ResetToBeginning();
		GetComponent<TweenAlpha>().PlayForward();
		if (status == STATUS.出来就死掉)
		{
			StartCoroutine(AppearThenDisappear());
		}
		else if (status == STATUS.飞出去)
		{
			StartCoroutine(FlyOut());
		}
		else
		{
			if (!mans.Contains(this))
			{
				mans.Add(this);
			}
			TweenPosition tp = GetComponent<TweenPosition>();
			tp.from = pos;
			tp.to = new Vector3(pos.x + UnityEngine.Random.Range(-300, 300), pos.y + UnityEngine.Random.Range(-60, -200), 0f);
			// Fixed 160 units per second; a hop of (300, -200) is about 360.6 units, so it takes
			// about 2.25 s.
			tp.duration = Vector3.Distance(tp.from, tp.to) / 160f;
			tp.ResetToBeginning();
			StartCoroutine("Move");
			// Level figures keep the tween reset at its start and do not make this first hop.
			if (!isLevel)
			{
				tp.PlayForward();
			}
			SetDir(tp.to);
			// Stopping first leaves only one AutoMove running when a reused object is initialised
			// again.
			StopCoroutine("AutoMove");
			StartCoroutine("AutoMove");
		}
	}

	private void OnEnable()
	{
		// A reactivated wandering figure resumes AutoMove.
		if (status == STATUS.正常出来)
		{
			StopCoroutine("AutoMove");
			StartCoroutine("AutoMove");
		}
	}

	private void OnDisable()
	{
		if (status == STATUS.出来就死掉 || status == STATUS.死亡 || status == STATUS.飞出去)
		{
			PersonPool.Push(gameObject);
			PersonPool.Count++;
		}
	}

	/// <summary>
	/// Faces the sprite toward the target by mirroring x scale: -1 with DIR.右, 1 with DIR.左.
	/// </summary>
	private void SetDir(Vector3 to)
	{
		Vector3 localPosition = transform.localPosition;
		if (to.x > localPosition.x)
		{
			dir = DIR.右;
			transform.localScale = new Vector3(-1f, 1f, 1f);
		}
		else
		{
			dir = DIR.左;
			transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	/// <summary>
	/// Resizes to the current sprite's native size, then enlarges COMMON by 1.3, so 100x80 becomes
	/// 130x104.
	/// </summary>
	private void Scale()
	{
		sprite.MakePixelPerfect();
		if (type.type == ManType.COMMON)
		{
			sprite.width = (int)(sprite.width * 1.3f);
			sprite.height = (int)(sprite.height * 1.3f);
		}
	}

	public void UpdateDepth()
	{
		if (sprite != null)
		{
			// Depth is the negated y, so y = -120 gives 120 and y = 40 gives -40; lower figures
			// get higher depth.
			sprite.depth = -(int)transform.localPosition.y;
		}
	}

	/// <summary>
	/// Flies from the spawn point to 200 units past a randomly chosen side at 160 units per second,
	/// then returns to the pool.
	/// </summary>
	private IEnumerator FlyOut()
	{
		PersonPool.Count--;
		TweenPosition tp = GetComponent<TweenPosition>();
		tp.from = pos;
		tp.to = new Vector3(UnityEngine.Random.Range(0, 2) == 0 ? Util.Width + 200 : -Util.Width - 200, pos.y + UnityEngine.Random.Range(-250, -450), 0f);
		tp.duration = Vector3.Distance(tp.from, tp.to) / 160f;
		tp.ResetToBeginning();
		tp.PlayForward();
		StartCoroutine("Move");
		while (tp.enabled)
		{
			yield return null;
		}
		status = STATUS.无;
		PersonPool.Push(gameObject);
		PersonPool.Count++;
	}

	private IEnumerator AutoMove()
	{
		TweenPosition tp = GetComponent<TweenPosition>();
		while (true)
		{
			// Each pass is a coin flip between a 0.3 to 2 s pause and a step of -200 to 199 in x
			// and -60 to 49 in y.
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				yield return new WaitForSeconds(UnityEngine.Random.Range(0.3f, 2f));
			}
			else
			{
				Vector3 now = transform.localPosition;
				Vector3 to = now + new Vector3(UnityEngine.Random.Range(-200, 200), UnityEngine.Random.Range(-60, 50), 0f);
				// A target at or above rect.y is pulled to rect.y - 10; with rect.y = 100, a
				// target at 130 becomes 90.
				if (to.y >= rect.y)
				{
					to = new Vector3(to.x, rect.y - 10f, 0f);
				}
				if (to.y <= rect.height)
				{
					to = new Vector3(to.x, rect.height, 0f);
				}
				// Only level figures are clamped in x; others can walk past the x limits and so
				// reach the exit test.
				if (isLevel)
				{
					if (to.x < rect.x)
					{
						to = new Vector3(rect.x, to.y, 0f);
					}
					if (to.x > rect.width)
					{
						to = new Vector3(rect.width, to.y, 0f);
					}
				}
				tp.from = now;
				tp.to = to;
				tp.duration = Vector3.Distance(now, to) / speed;
				tp.ResetToBeginning();
				tp.PlayForward();
				SetDir(tp.to);
				StartCoroutine("Move");
				while (tp.enabled)
				{
					yield return null;
				}
				// Move loops forever, so it has to be stopped by name once the step tween ends.
				StopCoroutine("Move");
				sprite.spriteName = type.IdleSprite();
				Scale();
				if (!isLevel)
				{
					// A step clamped onto the lower limit ends at rect.height, which is within
					// rect.height + 5, so the figure leaves the loop and dies; the same happens
					// within 40 units beyond either x limit.
					if (to.x <= rect.x - 40f || to.x >= rect.width + 40f || to.y >= rect.y || to.y <= rect.height + 5f)
					{
						break;
					}
				}
				yield return new WaitForSeconds(type.IdleTime());
			}
		}
		StartCoroutine(Die());
	}

	private IEnumerator Move()
	{
		while (true)
		{
			string[] sprites = type.MoveSprites();
			foreach (string s in sprites)
			{
				sprite.spriteName = s;
				Scale();
				// The two-frame lists wait time (0.1 s by default), and the four-frame COMMON list
				// waits time / 2 (0.05 s).
				yield return new WaitForSeconds(sprites.Length <= 2 ? time : time / 2f);
			}
		}
	}

	/// <summary>
	/// Shows the die sprite for 1 s, then fades out, drops 200 units over the fade's duration and
	/// rotates, waiting until all three tweens have finished.
	/// </summary>
	private IEnumerator Die()
	{
		if (isLevel)
		{
			// Only non-level figures break out of AutoMove, so a level figure here is logged as an
			// error.
			Debug.LogError("不应该走到这里来啊");
		}
		sprite.spriteName = type.DieSprite();
		Scale();
		yield return new WaitForSeconds(1f);
		TweenAlpha ta = GetComponent<TweenAlpha>();
		ta.PlayReverse();
		TweenPosition tp = GetComponent<TweenPosition>();
		tp.from = transform.localPosition;
		tp.to = new Vector3(tp.from.x, tp.from.y - 200f, 0f);
		tp.duration = ta.duration;
		tp.ResetToBeginning();
		tp.PlayForward();
		TweenRotation tr = GetComponent<TweenRotation>();
		tr.ResetToBeginning();
		tr.PlayForward();
		while (ta.enabled || tp.enabled || tr.enabled)
		{
			yield return null;
		}
		// Resetting the rotation tween lets a reused object start from the tween's initial
		// rotation.
		tr.ResetToBeginning();
		PersonPool.Push(gameObject);
	}
}

/*
 * Shows a floating number label. Play instantiates the Hp resource under a transform, and setting
 * Hp writes the signed text and colour and starts Ani. Ani rises len units while fading in, holds
 * 0.2 s, fades out and destroys the label.
 */
using UnityEngine;
using System.Collections;

public class HpCtr : MonoBehaviour
{
	public int len = 50;

    public long Hp {
		set {
			// Zero and positive values show with a plus in white; negatives carry their own minus
			// sign and show in red, as in -180.
			if (value >= 0)
			{
				GetComponent<UILabel>().text = "+" + value;
				GetComponent<UILabel>().color = Color.white;
			} else {
				GetComponent<UILabel>().text = string.Empty + value;
				GetComponent<UILabel>().color = Color.red;
			}
			StartCoroutine(Ani());
		}
	}

	private IEnumerator Ani()
	{
		Vector3 p1 = transform.localPosition;
		Vector3 p2 = new Vector3(p1.x, p1.y + len, p1.z);
		TweenPosition tp = GetComponent<TweenPosition>();
		tp.from = p1;
		tp.to = p2;
		// The rise runs alongside the fade; only the alpha tween is waited on.
		tp.PlayForward();

		TweenAlpha ta = GetComponent<TweenAlpha>();
		ta.ResetToBeginning();
		ta.PlayForward();
		while(ta.enabled)
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.2f);
		ta.PlayReverse();
		while (ta.enabled)
		{
			yield return null;
		}
		Object.Destroy(gameObject);
	}

    public static void Play(Transform root, long hp)
    {
		// No labels appear outside the game state.
		if (Operate.State != Operate.STATE.游戏)
		{
			return;
		}
		GameObject go = Util.InstantiateLayer(Resources.Load("Hp", typeof(GameObject)) as GameObject, root);
		go.GetComponent<HpCtr>().Hp = hp;
		// Under a mirrored parent, such as a left-facing Eater, the label takes -1 as well so its
		// text reads forwards.
		if (root.localScale.x == -1)
		{
			go.transform.localScale = new Vector3(-1, 1, 1);
		}

    }

	/// <summary>
	/// Destroys itself whenever disabled, so a label hidden mid-animation does not linger.
	/// </summary>
	void OnDisable()
	{   //放为null的时候Application会赋值为null
		if (this != null)
		{
			Object.Destroy(gameObject);
		}
	}
}

using UnityEngine;

public class MaskAni : MonoBehaviour
{
	public float speed = 50f;

	private void Awake()
	{
		// The strip is very wide, so its right edge stays on screen while it scrolls back.
		base.GetComponent<UISprite>().width = 12800;
		base.transform.localPosition = new Vector3(-Util.Width, base.transform.localPosition.y, 0f);
	}

	private void Update()
	{
		float num = base.transform.localPosition.x;
		num -= Time.deltaTime * this.speed;
		// After scrolling 640 units the strip snaps back to its start; this looks seamless only if
		// the texture repeats every 640 units.
		bool flag = num < -Util.Width - 640;
		if (flag)
		{
			num = -Util.Width;
		}
		base.transform.localPosition = new Vector3(num, base.transform.localPosition.y, 0f);
	}
}

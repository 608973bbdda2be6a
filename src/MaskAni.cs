/*
 * Scrolls a very wide sprite leftward at speed units per second and jumps it back by 640 units
 * past -Util.Width, so the motion repeats endlessly.
 */
using UnityEngine;

public class MaskAni : MonoBehaviour
{
	public float speed = 50f;

	private void Awake()
	{
		GetComponent<UISprite>().width = 12800;
		transform.localPosition = new Vector3(-Util.Width, transform.localPosition.y, 0f);
	}

	private void Update()
	{
		float x = transform.localPosition.x;
		x -= Time.deltaTime * speed;
		// At speed 50, the sprite travels the 640 units in 12.8 s before snapping back.
		if (x < -Util.Width - 640)
		{
			x = -Util.Width;
		}
		transform.localPosition = new Vector3(x, transform.localPosition.y, 0f);
	}
}

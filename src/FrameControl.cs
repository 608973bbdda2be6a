/*
 * Measures frames per second roughly once a second into the static frame, and sets IsLow from the
 * processor count in Awake.
 */
using UnityEngine;
using System.Collections;

public class FrameControl : MonoBehaviour
{
	private float frameCount = 0;
	private float startTime = 0;

	public static int frame = 0;

	public static bool IsLow = true;

	void Awake()
	{
		frameCount = Time.frameCount;
		startTime = Time.timeSinceLevelLoad;
		IsLow = SystemInfo.processorCount < 2;

        StartCoroutine(CalcFrame());
	}

	private IEnumerator CalcFrame()
	{
        while (true)
        {
			//先休眠1秒，等待时间累加
			yield return new WaitForSeconds(1);
			// Waits until at least one full second has passed since the last sample, then divides
			// the frames counted by the elapsed time: 55 frames over 1.1 s gives 50.
			while (Time.timeSinceLevelLoad - startTime < 1)
			{
				yield return null;
			}
			frame = (int)((Time.frameCount - frameCount) / (Time.timeSinceLevelLoad - startTime));
            frameCount = Time.frameCount;
			startTime = Time.timeSinceLevelLoad;

        }
	}
}

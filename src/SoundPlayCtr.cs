/*
 * Runs one clip on its own GameObject. Play starts the source, and ReplayAtEnd restarts it after
 * it stops, which is what makes looping tracks repeat. For one-shots, WaitEnd destroys the object
 * in the frame the clip ends, before ReplayAtEnd's extra frame of waiting can replay it. Stop
 * destroys the object either at once or after FadeOut.
 */
using UnityEngine;
using System.Collections;

public class SoundPlayCtr : MonoBehaviour
{
    private const float SOUND_MAX = 0.7f;

    public void Play(bool bLoop, bool bFade)
    {
        AudioSource source = GetComponent<AudioSource>();
        source.Play();
        // Waits for the clip to end and then calls Play again.
        StartCoroutine(ReplayAtEnd(source, bLoop));
        if (!bLoop)
            StartCoroutine(WaitEnd(source, bLoop));
    }

    public void Stop(bool bFade)
    {
        AudioSource source = GetComponent<AudioSource>();
        if (!bFade)
            Destroy(source.gameObject);
        else
            StartCoroutine(FadeOut());
    }

    private IEnumerator ReplayAtEnd(AudioSource source, bool bLoop)
    {
        while (source.isPlaying)
            yield return null;
        yield return null;
        Play(bLoop, true);
    }

    private IEnumerator FadeOut()
    {
        AudioSource source = GetComponent<AudioSource>();
        // Starting from SOUND_MAX and falling at 1.4 per second, the fade reaches zero in 0.5
        // seconds; the null check covers the object being destroyed mid-fade.
        float speed = 1.4f;
        float vol = SOUND_MAX;
        while (vol > 0f)
        {
            vol -= Time.deltaTime * speed;
            if (vol < 0f)
                vol = 0f;
            if (source == null)
                yield break;
            source.volume = vol;
            yield return null;
        }
        if (source != null)
            Destroy(source.gameObject);
    }

    private IEnumerator WaitEnd(AudioSource source, bool bLoop)
    {
        while (source != null && source.isPlaying)
            yield return null;
        if (source != null)
            Destroy(source.gameObject);
    }
}

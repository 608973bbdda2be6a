/*
 * Plays game sounds by creating one child GameObject per clip, each with an AudioSource and a
 * SoundPlayCtr that ends or repeats it. Background and Eat first stop every child, so only one
 * looping track plays at a time. Click and Fuck add one-shots over that track, and Fuck restores
 * the background two seconds later. The on/off switch is static and saved under "sound".
 * Background, Eat, Click and Fuck return while sound is off, before Awake, or when their clip is
 * unset.
 */
using UnityEngine;
using System.Collections;

public class SoundPlay : MonoBehaviour
{
    public const float SOUND_MAX = 0.7f;
    private static SoundPlay instance;
    public AudioClip click, fuck, common, eat;
    public Button on_off;
    private static bool on = true;

    void Awake()
    {
        instance = this;
        on_off.eClick += delegate(GameObject target)
        {
            on = !on;
            ApplySwitch();
            PlayerPrefs.SetInt("sound", on ? 1 : 0);
        };

        // A missing key reads as 1, so sound starts on.
        on = PlayerPrefs.GetInt("sound", 1) == 1;
        ApplySwitch();
    }

    void ApplySwitch()
    {
        if (on)
        {
            on_off.GetComponent<UISprite>().spriteName = "60100_1";
            Background();
        }
        else
        {
            on_off.GetComponent<UISprite>().spriteName = "60100_2";
            Stop();
        }
    }

    public static void Background()
    {
        if (instance == null || instance.common == null || !on)
            return;
        Stop();
        Play(instance.common, true, false);
    }

    public static void Eat()
    {
        if (instance == null || instance.eat == null || !on)
            return;
        Stop();
        Play(instance.eat, true, false);
    }

    public static void Click()
    {
        if (instance == null || instance.click == null || !on)
            return;
        Play(instance.click, false, false);
    }

    public static void Fuck()
    {
        if (instance == null || instance.fuck == null || !on)
            return;
        Play(instance.fuck, false, false);
        instance.StartCoroutine(instance.DelayBackground());
    }

    public static void Stop()
    {
        // Destroys every child immediately, without a fade; each child needs a SoundPlayCtr, which
        // Play adds.
        foreach (Transform t in instance.transform)
        {
            t.GetComponent<SoundPlayCtr>().Stop(false);
        }
    }

    public static void Play(AudioClip ac, bool bLoop, bool bFade)
    {
        GameObject go = new GameObject(ac.name);
        go.transform.parent = instance.transform;
        AudioSource source = go.AddComponent<AudioSource>();
        SoundPlayCtr ctr = go.AddComponent<SoundPlayCtr>();
        source.clip = ac;
        // Looping tracks play at SOUND_MAX (0.7), and one-shots play at full volume.
        source.volume = bLoop ? SOUND_MAX : 1f;
        source.minDistance = 1000f;
        source.maxDistance = 1000f;
        source.time = 0f;
        // AudioSource looping stays off because SoundPlayCtr repeats the clip by replaying it.
        source.loop = false;
        ctr.Play(bLoop, bFade);
    }

    private IEnumerator DelayBackground()
    {
        yield return new WaitForSeconds(2f);
        Background();
    }
}

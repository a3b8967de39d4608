/*
 * Persistent sound singleton that owns the lists of single, sequence and random effects, and plays
 * an effect by finding the entry whose type matches. When no instance exists, the Instance getter
 * loads and instantiates the SoundManager prefab from Resources, and any extra copy destroys
 * itself in Awake. The mute state is AudioListener.pause, saved in PlayerPrefs, and master volume
 * changes fade over 0.7 real-time seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class SoundManager : MonoBehaviour {
    private static SoundManager instance;
    public static SoundManager Instance
    {
        get
        {
            if (instance != null)
                return instance;

            // Instantiation runs the new object's Awake immediately, which assigns instance before
            // it is returned.
            Object.Instantiate(Resources.Load("Prefabs/SoundManager"), Vector3.zero, Quaternion.identity);
            return instance;
        }
    }

    public List<SfxSeqence> sfxSeqences = new List<SfxSeqence>();
    public List<SfxSingle> sfxSinleSounds = new List<SfxSingle>();
    public List<SfxRandom> sfxRandomSounds = new List<SfxRandom>();






    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            InitSoundManager();
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }



    /// <summary>
    /// Toggles and saves the pause flag, and returns true when sound is now off.
    /// </summary>
    public static bool OnOffSounds()
    {
        AudioListener.pause = !AudioListener.pause;
        PlayerPrefs.SetInt("soundPause", AudioListener.pause ? 1 : 0);
        return AudioListener.pause;
    }

    public static bool IsSoundOn()
    {
        return !AudioListener.pause;
    }

    void InitSoundManager()
    {
        AudioListener.pause = PlayerPrefs.GetInt("soundPause", 0) == 1;
        PlayerPrefs.SetInt("soundPause", AudioListener.pause ? 1 : 0);

        if (!AudioListener.pause)
        {
            // Volume starts at 0 and fades up to 1, so unmuted sessions begin with a fade-in.
            AudioListener.volume = 0;
            SetMasterVolume(1);
        }
    }

    public void PlaySfxSeqence(E_SFX_Seqence seqenceType, float resetSeqenceAfter = 0)
    {
        // SingleOrDefault returns null when no entry matches and throws if two entries share a
        // type.
        var target = sfxSeqences.SingleOrDefault(o => o.seqenceType == seqenceType);
        if (target != null)
            target.Play(resetSeqenceAfter);
    }

    public void PlaySingleSfx(E_SFX_Single type)
    {
        var target = sfxSinleSounds.SingleOrDefault(o => o.sfxType == type);
        if (target != null)
            target.Play();
        else
            Debug.LogError("Cant find the single sount : " + type);
    }

    public void PlaySingleSfx(E_SFX_Single type, float delay)
    {
        var target = sfxSinleSounds.SingleOrDefault(o => o.sfxType == type);
        if (target != null)
        {
            // The delay is stored on the effect itself, so later calls without a delay keep using
            // it.
            target.delay = delay;
            target.Play();
        }
        else
            Debug.LogError("Cant find the single sount : " + type);
    }

    public void PauseSingleFx(E_SFX_Single type)
    {
        var target = sfxSinleSounds.SingleOrDefault(o => o.sfxType == type);
        if (target != null)
            target.Pause();
        else
            Debug.LogError("Cant find the single sount : " + type);
    }

    public void PlayRandomSfx(E_SfxRandomType type)
    {
        var target = sfxRandomSounds.SingleOrDefault(o => o.sfxRandomType == type);
        if (target != null)
            target.Play();
    }

    public void SetMasterVolume(float target)
    {
        // Stopping the running fade first makes a new target fade from the current volume.
        StopCoroutine("SetMasterVolumeCoroutine");
        StartCoroutine("SetMasterVolumeCoroutine", target);
    }

    IEnumerator SetMasterVolumeCoroutine(float target)
    {
        float startTime = Time.realtimeSinceStartup;
        float startValue = AudioListener.volume;
        float fadingDuration = 0.7f;
        while (Time.realtimeSinceStartup < startTime + fadingDuration)
        {
            // Example: fading from 0 to 1, at 0.35 seconds the volume is 0.35 / 0.7 = 0.5.
            AudioListener.volume = Mathf.Lerp(startValue, target, (Time.realtimeSinceStartup - startTime) / fadingDuration);
            yield return null;
        }
        AudioListener.volume = target;
    }
}

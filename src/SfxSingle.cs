/*
 * Plays its source at a random pitch between minPith and maxPith, either at once or after delay
 * seconds. The delay is measured in real time, so it still elapses while timeScale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SfxSingle : MonoBehaviour
{
    public E_SFX_Single sfxType;
    public AudioSource audioSource;
    public float minPith;
    public float maxPith;
    public float delay;

    public void Play()
    {
        audioSource.pitch = UnityEngine.Random.Range(minPith, maxPith);
        if (delay > 0f)
            StartCoroutine("PlayDelayed");
        else
            audioSource.Play();
    }

    public void Pause()
    {
        audioSource.Pause();
    }

    IEnumerator PlayDelayed()
    {
        yield return new WaitForSecondsRealtime(delay);
        audioSource.Play();
    }

}

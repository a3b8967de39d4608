/*
 * Plays its clips in order, one per Play call, each after delay seconds, with the pitch randomised
 * at call time. A new call cancels any pending coroutine, so a pending reset is dropped. When
 * resetSeqenceAfter is positive, the sequence rewinds to the first clip that many seconds after a
 * clip plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SfxSeqence : MonoBehaviour
{
    public E_SFX_Seqence seqenceType;
    public AudioSource audioSource;
    public AudioClip[] seqenceClips;
    public int currentClip;
    public Coroutine currentCoroutine;
    public float minPith;
    public float maxPith;
    public float delay;
    public float volumeOveride = 1;


    public void Play(float resetSeqenceAfter)
    {
        audioSource.pitch = UnityEngine.Random.Range(minPith, maxPith);
        audioSource.volume = volumeOveride;
        if (currentCoroutine != null)
            StopCoroutine(currentCoroutine);


        currentCoroutine = StartCoroutine(ResetDelayed(resetSeqenceAfter));
    }

    IEnumerator ResetDelayed(float resetSeqenceAfter)
    {

        yield return new WaitForSeconds(delay);

        // The sequence wraps after the last clip, so with three clips the order is 0, 1, 2, 0.
        if (currentClip == seqenceClips.Length)
            currentClip = 0;

        audioSource.clip = seqenceClips[currentClip];
        audioSource.Play();
        currentClip++;

        if (resetSeqenceAfter > 0)
        {
            yield return new WaitForSeconds(resetSeqenceAfter);
            currentClip = 0;
        }

        currentCoroutine = null;
    }
}

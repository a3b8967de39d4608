/*
 * Plays a random clip at a random pitch between minPith and maxPith and at a fixed volume, and
 * ignores calls while its source is still playing.
 */
using UnityEngine;

public class SfxRandom : MonoBehaviour
{
    public E_SfxRandomType sfxRandomType;
    public AudioSource audioSource;
    public AudioClip[] clips;
    public float minPith;
    public float maxPith;
    public float volumeOveride = 1;
    public void Play()
    {
        if (audioSource.isPlaying)
            return;

        audioSource.pitch = UnityEngine.Random.Range(minPith, maxPith);
        audioSource.volume = volumeOveride;
        audioSource.clip = clips[UnityEngine.Random.Range(0, clips.Length)];
        audioSource.Play();
    }
}

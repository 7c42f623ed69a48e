/*
 * Scene-wide sound player reached through the static AudioManagerInstance, which the first
 * instance to wake claims. Random-pitch one-shots go through variableAudioSource; plain and
 * delayed one-shots go through mainAudioSource.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
    public static AudioManager AudioManagerInstance;
    [SerializeField] private AudioSource mainAudioSource;
    [SerializeField] private AudioSource variableAudioSource;
    [SerializeField] private AudioSource backgroundMusicAudioSource;

    [SerializeField] AudioMixer audioMixer;
    private void Awake()
    {
        // If someone is trying to add a second audio manager to the scene
        if (AudioManagerInstance != null && AudioManagerInstance != this)
        {
            // Removes only this component, not its GameObject, and keeps the existing instance.
            Destroy(this);
            return;
        }
        AudioManagerInstance = this;
    }
    public void PlayRandomizedSound(AudioClip sound, float pitchVariance = 0f, float volumeVariance = 1f)
    {
        // Pitch is 1 plus a random value from -pitchVariance to +pitchVariance. DeckManager passes
        // 2, which gives a pitch from -1 to 3.
        variableAudioSource.pitch = 1 + Random.Range(-pitchVariance, pitchVariance);
        // Volume scale ranges from 1/volumeVariance to volumeVariance. For example, 1.1 gives
        // 0.909 to 1.1, and the default 1 always gives exactly 1.
        variableAudioSource.PlayOneShot(sound, Random.Range(1 / volumeVariance, volumeVariance));
    }

    public void PlaySound(AudioClip sound)
    {
        mainAudioSource.PlayOneShot(sound);
    }

    public void PlayADelayedSound(AudioClip sound, float delay)
    {
        StartCoroutine(WaitAndPlaySound(sound, delay));
    }

    IEnumerator WaitAndPlaySound(AudioClip sound, float delay)
    {
        yield return new WaitForSeconds(delay);
        DelayedSound(sound);
    }

    void DelayedSound(AudioClip sound)
    {
        mainAudioSource.PlayOneShot(sound);
    }
}

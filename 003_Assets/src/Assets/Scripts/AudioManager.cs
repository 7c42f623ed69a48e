/*
 * AudioManager exposes a static AudioManagerInstance that other scripts, such as
 * DeckManager.PlayCard, call to play clips.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager AudioManagerInstance;

    public void PlayRandomizedSound(AudioClip sound, float pitchVariance=0, float volumeVariance=1)
    {
    }

    public void PlaySound(AudioClip sound)
    {
    }

    public void PlayADelayedSound(AudioClip sound, float delay)
    {
    }
}

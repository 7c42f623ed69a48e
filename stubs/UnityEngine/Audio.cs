// Stands in for Unity's UnityEngine.Audio.
namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}

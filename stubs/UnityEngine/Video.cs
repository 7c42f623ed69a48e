// Stands in for Unity's UnityEngine.Video: a player that plays a placeholder clip for its length in frame time.
namespace UnityEngine.Video
{
    public class VideoClip : Object { public double length; }

    public class VideoPlayer : Component
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public VideoClip clip;
        public void Play() => Engine.Run(Engine.After((float)clip.length, () => loopPointReached?.Invoke(this)), this);
    }
}

// Stand-in for UnityEngine.Video: a player runs its clip's length in game time and raises prepared, started and loop-point events; no frames are decoded.
namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length { get; set; }
    }

    /// <summary>Prepared on the frame after Play, then its time advances each frame until it reaches the clip's end.</summary>
    public class VideoPlayer : MonoBehaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public VideoClip clip;
        public RenderTexture targetTexture;
        public bool isLooping, playOnAwake = true;
        public double time;
        public bool isPlaying { get; private set; }
        public bool isPrepared { get; private set; }
        public double length => clip != null ? clip.length : 0;

        public event EventHandler prepareCompleted, started, loopPointReached;

        public AudioSource GetTargetAudioSource(ushort trackIndex) => GetComponent<AudioSource>();

        public void Play() { isPlaying = true; }
        public void Pause() => isPlaying = false;
        public void Stop() { isPlaying = false; isPrepared = false; time = 0; }

        void Update()
        {
            if (!isPlaying) return;
            if (!isPrepared)
            {
                isPrepared = true;
                time = 0;
                prepareCompleted?.Invoke(this);
                started?.Invoke(this);
                return;
            }
            time += Time.deltaTime;
            if (time < length) return;
            time = isLooping ? 0 : length;
            if (!isLooping) isPlaying = false;
            loopPointReached?.Invoke(this);
        }
    }
}

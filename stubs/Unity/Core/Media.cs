// Stand-in for the Unity engine: audio sources and clips, particle systems (state kept; nothing heard or emitted).
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
        public int samples { get; internal set; }
        public int channels { get; internal set; } = 2;
        public int frequency { get; internal set; } = 44100;
        public bool LoadAudioData() => true;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
    }
    public enum AudioSourceCurveType { CustomRolloff, SpatialBlend, ReverbZoneMix, Spread }
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }
    public enum AudioVelocityUpdateMode { Auto, Fixed, Dynamic }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    // Plays in time only: a non-looping clip stops once its length has passed.
    public sealed class AudioSource : Behaviour
    {
        float startedAt = -1f;
        public AudioClip clip { get; set; }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool ignoreListenerPause { get; set; }
        public bool bypassEffects { get; set; }
        public float spatialBlend { get; set; }
        public float panStereo { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public int priority { get; set; } = 128;
        public AudioRolloffMode rolloffMode { get; set; }
        public AudioVelocityUpdateMode velocityUpdateMode { get; set; }
        public bool isPlaying => startedAt >= 0f && (loop || clip == null || Time.unscaledTime - startedAt < clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch)));
        public float time { get => isPlaying ? Time.unscaledTime - startedAt : 0f; set => startedAt = Time.unscaledTime - value; }
        public int timeSamples { get => clip == null ? 0 : (int)(time * clip.frequency); set { if (clip != null) time = (float)value / clip.frequency; } }
        public void Play() { startedAt = Time.unscaledTime; }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) { startedAt = Time.unscaledTime + delay; }
        /// <summary>
        /// The scheduled time is ignored and playback starts at once; Unity starts it at that DSP
        /// time.
        /// </summary>
        public void PlayScheduled(double time) => Play();
        public void Stop() { startedAt = -1f; }
        /// <summary>
        /// Unlike Unity, where Pause halts playback and UnPause resumes it, both do nothing here,
        /// so time and isPlaying keep running.
        /// </summary>
        public void Pause() { }
        public void UnPause() { }
        public bool isVirtual => false;
        public void SetCustomCurve(AudioSourceCurveType type, AnimationCurve curve) { }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { }
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
    public enum ParticleSystemStopAction { None, Disable, Destroy, Callback }
    public enum ParticleSystemCullingMode { Automatic, PauseAndCatchup, Pause, AlwaysSimulate }
    public enum ParticleSystemSimulationSpace { Local, World, Custom }
    public enum ParticleSystemScalingMode { Hierarchy, Local, Shape }
    public enum ParticleSystemCurveMode { Constant, Curve, TwoCurves, TwoConstants }

    [Serializable]
    public struct MinMaxCurve
    {
        public ParticleSystemCurveMode mode; public float constantMin, constantMax, curveMultiplier; public AnimationCurve curveMin, curveMax;
        public MinMaxCurve(float constant) : this() { constantMax = constant; }
        public MinMaxCurve(float min, float max) : this() { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; }
        public float constant { get => constantMax; set => constantMax = value; }
        public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
    }
    [Serializable]
    public struct MinMaxGradient
    {
        public Color colorMin, colorMax;
        public MinMaxGradient(Color color) { colorMin = colorMax = color; }
        public Color color { get => colorMax; set => colorMax = value; }
        public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
    }

    public sealed class ParticleSystemRenderer : Renderer { }

    public sealed class ParticleSystem : Component
    {
        bool playing, emitting, paused;
        internal float duration_ = 5f, lifetime = 5f, speed = 5f, size = 1f, gravity, simSpeed = 1f;
        internal bool loop_ = true, unscaled, playOnAwake_ = true, prewarm;
        internal MinMaxGradient color = Color.white;
        internal ParticleSystemStopAction stopAction_;
        internal ParticleSystemSimulationSpace space;
        internal ParticleSystemCullingMode culling;
        internal bool emissionOn = true; internal MinMaxCurve rate = 10f;
        internal Vector3 shapeScale = Vector3.one, shapePos; internal float shapeRadius = 1f; internal bool shapeOn = true;
        public bool isPlaying => playing && !paused;
        public bool isEmitting => emitting && !paused;
        public bool isStopped => !playing;
        public bool isPaused => paused;
        /// <summary>
        /// Always 0 here; Unity reports live particles.
        /// </summary>
        public int particleCount => 0;
        public float time { get; set; }
        public bool useAutoRandomSeed { get; set; } = true;
        public uint randomSeed { get; set; }
        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public ShapeModule shape => new ShapeModule(this);
        ParticleSystem[] Tree(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        public void Play() => Play(true);
        public void Play(bool withChildren) { foreach (var p in Tree(withChildren)) { p.playing = p.emitting = true; p.paused = false; p.time = 0f; } }
        public void Stop() => Stop(true);
        /// <summary>
        /// The stop behavior is ignored, and the stop action runs as soon as a playing system
        /// stops, whereas Unity waits until its remaining particles have died.
        /// </summary>
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting) { foreach (var p in Tree(withChildren)) p.StopOne(); }
        void StopOne()
        {
            bool was = playing; playing = emitting = paused = false;
            if (!was) return;
            if (stopAction_ == ParticleSystemStopAction.Destroy) Destroy(gameObject);
            else if (stopAction_ == ParticleSystemStopAction.Disable) gameObject.SetActive(false);
            else if (stopAction_ == ParticleSystemStopAction.Callback) SendMessage("OnParticleSystemStopped", SendMessageOptions.DontRequireReceiver);
        }
        public void Pause(bool withChildren = true) { foreach (var p in Tree(withChildren)) p.paused = true; }
        public void Clear(bool withChildren = true) { }
        public void Emit(int count) { }
        public void Simulate(float t, bool withChildren = true, bool restart = true, bool fixedTimeStep = true) { foreach (var p in Tree(withChildren)) p.time = restart ? t : p.time + t; }
        public bool IsAlive(bool withChildren = true) { foreach (var p in Tree(withChildren)) if (p.playing) return true; return false; }

        public struct MainModule
        {
            readonly ParticleSystem s;
            internal MainModule(ParticleSystem s) { this.s = s; }
            public float duration { get => s.duration_; set => s.duration_ = value; }
            public bool loop { get => s.loop_; set => s.loop_ = value; }
            public bool prewarm { get => s.prewarm; set => s.prewarm = value; }
            public bool playOnAwake { get => s.playOnAwake_; set => s.playOnAwake_ = value; }
            /// <summary>
            /// Only the constant is stored, here and in the other curve setters, so a curve or
            /// min/max range is lost; Unity keeps it whole.
            /// </summary>
            public MinMaxCurve startLifetime { get => s.lifetime; set => s.lifetime = value.constant; }
            public float startLifetimeMultiplier { get => s.lifetime; set => s.lifetime = value; }
            public MinMaxCurve startSpeed { get => s.speed; set => s.speed = value.constant; }
            public float startSpeedMultiplier { get => s.speed; set => s.speed = value; }
            public MinMaxCurve startSize { get => s.size; set => s.size = value.constant; }
            public float startSizeMultiplier { get => s.size; set => s.size = value; }
            public MinMaxGradient startColor { get => s.color; set => s.color = value; }
            public MinMaxCurve gravityModifier { get => s.gravity; set => s.gravity = value.constant; }
            public float gravityModifierMultiplier { get => s.gravity; set => s.gravity = value; }
            public float simulationSpeed { get => s.simSpeed; set => s.simSpeed = value; }
            public bool useUnscaledTime { get => s.unscaled; set => s.unscaled = value; }
            public ParticleSystemStopAction stopAction { get => s.stopAction_; set => s.stopAction_ = value; }
            public ParticleSystemSimulationSpace simulationSpace { get => s.space; set => s.space = value; }
            public ParticleSystemCullingMode cullingMode { get => s.culling; set => s.culling = value; }
        }
        public struct EmissionModule
        {
            readonly ParticleSystem s;
            internal EmissionModule(ParticleSystem s) { this.s = s; }
            public bool enabled { get => s.emissionOn; set => s.emissionOn = value; }
            public MinMaxCurve rateOverTime { get => s.rate; set => s.rate = value; }
            public float rateOverTimeMultiplier { get => s.rate.constant; set => s.rate.constant = value; }
        }
        public struct ShapeModule
        {
            readonly ParticleSystem s;
            internal ShapeModule(ParticleSystem s) { this.s = s; }
            public bool enabled { get => s.shapeOn; set => s.shapeOn = value; }
            public Vector3 scale { get => s.shapeScale; set => s.shapeScale = value; }
            public Vector3 position { get => s.shapePos; set => s.shapePos = value; }
            public float radius { get => s.shapeRadius; set => s.shapeRadius = value; }
        }
    }
}

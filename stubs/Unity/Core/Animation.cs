// Stand-in for the Unity engine: Animator, Animation, clips and curves (the animator keeps parameters and states; the legacy
// Animation plays its states' time out each frame; nothing is posed).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }
    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public int nameHash => Animator.StringToHash(name);
        public AnimatorControllerParameterType type { get; set; }
        public float defaultFloat { get; set; }
        public int defaultInt { get; set; }
        public bool defaultBool { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal int hash; internal float time, len, spd;
        public int shortNameHash => hash;
        public int fullPathHash => hash;
        public int nameHash => hash;
        /// <summary>
        /// Always 0 here, and IsTag is always false; Unity gives the state's tag hash.
        /// </summary>
        public int tagHash => 0;
        public float normalizedTime => time;
        public float length => len;
        public float speed => spd;
        public float speedMultiplier => 1f;
        /// <summary>
        /// Always false here; Unity reports whether the state's motion loops.
        /// </summary>
        public bool loop => false;
        public bool IsName(string name) => Animator.StringToHash(name) == hash || Animator.StringToHash("Base Layer." + name) == hash;
        public bool IsTag(string tag) => false;
    }
    public struct AnimatorClipInfo { public AnimationClip clip { get; internal set; } public float weight { get; internal set; } }

    public class Motion : Object { }
    public sealed class AnimationClip : Motion
    {
        readonly List<AnimationEvent> list = new List<AnimationEvent>();
        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public bool isLooping { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationEvent[] events { get => list.ToArray(); set { list.Clear(); if (value != null) list.AddRange(value); } }
        public void AddEvent(AnimationEvent e) => list.Add(e);
    }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers }
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public sealed class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public string stringParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        internal readonly List<AnimationClip> clips = new List<AnimationClip>();
        public AnimationClip[] animationClips => clips.ToArray();
    }
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();
        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public AnimationClip this[string name] { get => overrides.TryGetValue(name, out var c) ? c : null; set => overrides[name] = value; }
        public AnimationClip this[AnimationClip clip] { get => this[clip.name]; set => this[clip.name] = value; }
        public int overridesCount => overrides.Count;
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> values = new Dictionary<int, object>();
        readonly Dictionary<int, int> states = new Dictionary<int, int>();
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        public static int StringToHash(string name)
        {
            // A stable 32-bit hash of the name (FNV-1a).
            unchecked { uint h = 2166136261; foreach (char c in name ?? "") { h ^= c; h *= 16777619; } return (int)h; }
        }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public bool keepAnimatorStateOnDisable { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public int layerCount => Math.Max(1, weights.Count);
        public bool isInitialized => runtimeAnimatorController != null;
        /// <summary>
        /// Always empty here; Unity lists the controller's parameters.
        /// </summary>
        public AnimatorControllerParameter[] parameters => new AnimatorControllerParameter[0];
        public int parameterCount => 0;
        public AnimatorControllerParameter GetParameter(int index) => parameters[index];
        // The controller's state machine behaviours (its art is not loaded): one of each kind asked for, kept for the
        // animator's life; whoever plays the states calls their OnState* methods.
        readonly Dictionary<Type, StateMachineBehaviour> behaviours = new Dictionary<Type, StateMachineBehaviour>();
        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            // Unity returns null when the controller holds no behaviour of that type; this stub
            // makes one instead.
            if (!behaviours.TryGetValue(typeof(T), out var b)) behaviours[typeof(T)] = b = ScriptableObject.CreateInstance<T>();
            return (T)b;
        }
        public void WriteDefaultValues() { }
        public void StopPlayback() { }
        T Get<T>(int id) => values.TryGetValue(id, out var v) && v is T t ? t : default;
        public void SetBool(string name, bool value) => values[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => values[id] = value;
        public bool GetBool(string name) => Get<bool>(StringToHash(name));
        public bool GetBool(int id) => Get<bool>(id);
        public void SetFloat(string name, float value) => values[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => values[id] = value;
        /// <summary>
        /// dampTime and deltaTime are ignored and the value is set at once; Unity moves it toward
        /// the target over the damping time.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => SetFloat(name, value);
        public void SetFloat(int id, float value, float dampTime, float deltaTime) => SetFloat(id, value);
        public float GetFloat(string name) => Get<float>(StringToHash(name));
        public float GetFloat(int id) => Get<float>(id);
        public void SetInteger(string name, int value) => values[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => values[id] = value;
        public int GetInteger(string name) => Get<int>(StringToHash(name));
        public int GetInteger(int id) => Get<int>(id);
        public void SetTrigger(string name) => values[StringToHash(name)] = true;
        public void SetTrigger(int id) => values[id] = true;
        public void ResetTrigger(string name) => values.Remove(StringToHash(name));
        public void ResetTrigger(int id) => values.Remove(id);
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => Play(StringToHash(stateName), layer, normalizedTime);
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f) { states[Math.Max(0, layer)] = stateNameHash; times[Math.Max(0, layer)] = Math.Max(0f, normalizedTime); }
        /// <summary>
        /// fixedTime is ignored, so the state starts at time 0.
        /// </summary>
        public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = 0f) => Play(stateName, layer);
        public void PlayInFixedTime(int stateNameHash, int layer = -1, float fixedTime = 0f) => Play(stateNameHash, layer);
        /// <summary>
        /// The duration and offset are ignored: the state switches at once with no blend, unlike
        /// Unity's cross-fade.
        /// </summary>
        public void CrossFade(string stateName, float duration, int layer = -1, float normalizedTimeOffset = 0f) => Play(stateName, layer);
        public void CrossFade(int stateHash, float duration, int layer = -1, float normalizedTimeOffset = 0f) => Play(stateHash, layer);
        public void CrossFadeInFixedTime(string stateName, float duration, int layer = -1, float fixedTimeOffset = 0f) => Play(stateName, layer);
        public void CrossFadeInFixedTime(int stateHash, float duration, int layer = -1, float fixedTimeOffset = 0f) => Play(stateHash, layer);
        public bool HasState(int layerIndex, int stateID) => states.TryGetValue(layerIndex, out var s) && s == stateID;
        // A state plays from the normalized time it was played at (the animator advances no clip: its art is missing).
        readonly Dictionary<int, float> times = new Dictionary<int, float>();
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { hash = states.TryGetValue(layerIndex, out var s) ? s : 0, time = times.TryGetValue(layerIndex, out var t) ? t : 0f, spd = speed };
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;
        // Clips are art: a layer's current state plays one blank clip (no events, length 0), the same one for that state.
        readonly Dictionary<int, AnimationClip> stateClips = new Dictionary<int, AnimationClip>();
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            int s = GetCurrentAnimatorStateInfo(layerIndex).fullPathHash;
            if (!stateClips.TryGetValue(s, out var clip)) stateClips[s] = clip = new AnimationClip();
            return new[] { new AnimatorClipInfo { clip = clip, weight = 1f } };
        }
        public bool IsInTransition(int layerIndex) => false;
        // No transition is ever under way, so there is no next state and no next clip.
        public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex) => new AnimatorClipInfo[0];
        public float GetLayerWeight(int layerIndex) => weights.TryGetValue(layerIndex, out var w) ? w : layerIndex == 0 ? 1f : 0f;
        public void SetLayerWeight(int layerIndex, float weight) => weights[layerIndex] = weight;
        public void Rebind() { values.Clear(); states.Clear(); }
        /// <summary>
        /// Empty here; in Unity it advances the animator by deltaTime.
        /// </summary>
        public void Update(float deltaTime) { }
    }

    public sealed class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        // The time and the normalized time (the time over the clip's length) are set together; a blank clip (length 0) is at
        // its end once any time has passed in it.
        float t, n;
        public float time { get => t; set { t = value; n = length > 0f ? value / length : value > 0f ? 1f : 0f; } }
        public float normalizedTime { get => n; set { n = value; t = value * length; } }
        public float speed { get; set; } = 1f;
        public float normalizedSpeed { get; set; } = 1f;
        public float length => clip?.length ?? 0f;
        public bool enabled { get; set; }
        public float weight { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> list = new List<AnimationState>();
        readonly List<string> queued = new List<string>();
        AnimationState playing;
        // The default clip, as a prefab holds it; it is one of the states, as the clips Unity lists with it.
        [SerializeField] AnimationClip m_Animation;
        public AnimationClip clip { get => m_Animation; set => m_Animation = value; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public AnimationCullingType cullingType { get; set; }
        public bool isPlaying => playing != null;
        public AnimationState this[string name] => list.Find(s => s.name == name) ?? (clip != null && clip.name == name ? Add(clip) : null);
        public void AddClip(AnimationClip c, string newName) { list.RemoveAll(s => s.name == newName); list.Add(new AnimationState { name = newName, clip = c }); }
        public int GetClipCount() => list.Count;
        public bool Play() => clip != null ? Play(clip.name) : false;
        // A state plays on from its time (a state stopped was rewound); the one playing before stops, the queue is dropped.
        public bool Play(string animation)
        {
            var s = this[animation] ?? (clip != null && clip.name == animation ? Add(clip) : null);
            if (s == null) return false;
            if (playing != s) Stop();
            queued.Clear();
            playing = s; s.enabled = true; running.Add(this); return true;
        }
        public bool Play(PlayMode mode) => Play();
        public bool Play(string animation, PlayMode mode) => Play(animation);
        // A queued clip starts once the one playing has ended.
        public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
        {
            if (playing == null || queue == QueueMode.PlayNow) Play(animation); else if (this[animation] != null) queued.Add(animation);
            return this[animation];
        }
        AnimationState Add(AnimationClip c) { AddClip(c, c.name); return this[c.name]; }
        public bool IsPlaying(string name) => playing != null && playing.name == name;
        public void Stop() { if (playing != null) { playing.enabled = false; playing.time = 0f; } playing = null; queued.Clear(); }
        public void Stop(string name) { if (IsPlaying(name)) Stop(); }
        public void Rewind() { foreach (var s in list) s.time = 0f; }
        /// <summary>
        /// Empty here; in Unity it poses the object at the states' current times.
        /// </summary>
        public void Sample() { }
        public IEnumerator GetEnumerator() => list.ToArray().GetEnumerator();

        // The animations playing; each frame (after Update, before LateUpdate) an enabled one on an active object advances its
        // state by the frame's time at the state's speed. At the clip's end a state wrapped Once (or Default) stops and rewinds
        // and the next queued clip starts; ClampForever holds it at its end, Loop and PingPong play on.
        static readonly HashSet<Animation> running = new HashSet<Animation>();
        static Animation() { StandIn.Engine.Resetting += () => running.Clear(); }
        internal static void Simulate(float deltaTime)
        {
            foreach (var a in running.ToArray())
                if (a == null || a.playing == null) running.Remove(a);
                else if (a.isActiveAndEnabled) a.Step(deltaTime);
        }
        void Step(float deltaTime)
        {
            var s = playing;
            s.time += deltaTime * s.speed;
            var wrap = s.wrapMode != WrapMode.Default ? s.wrapMode : s.clip != null && s.clip.wrapMode != WrapMode.Default ? s.clip.wrapMode : wrapMode;
            if (s.normalizedTime < 1f || (wrap != WrapMode.Default && wrap != WrapMode.Once)) return;
            var next = queued.FirstOrDefault();
            Stop();
            if (next != null) Play(next);
        }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] m_Curve;
        public AnimationCurve(params Keyframe[] keys) { m_Curve = keys ?? new Keyframe[0]; }
        public AnimationCurve() : this(new Keyframe[0]) { }
        public Keyframe[] keys { get => (Keyframe[])m_Curve.Clone(); set => m_Curve = (Keyframe[])value.Clone(); }
        public int length => m_Curve.Length;
        public Keyframe this[int index] => m_Curve[index];
        public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));
        public int AddKey(Keyframe key)
        {
            var l = m_Curve.ToList(); int i = l.FindIndex(k => k.time > key.time); if (i < 0) i = l.Count;
            l.Insert(i, key); m_Curve = l.ToArray(); return i;
        }
        // Cubic Hermite between the keys, clamped outside them.
        public float Evaluate(float t)
        {
            var k = m_Curve; if (k.Length == 0) return 0f;
            if (t <= k[0].time) return k[0].value;
            if (t >= k[k.Length - 1].time) return k[k.Length - 1].value;
            int i = 0; while (t > k[i + 1].time) i++;
            Keyframe a = k[i], b = k[i + 1]; float dt = b.time - a.time; if (dt <= 0f) return a.value;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
        }
        public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
        {
            float slope = t1 == t0 ? 0f : (v1 - v0) / (t1 - t0);
            return new AnimationCurve(new Keyframe(t0, v0, 0f, slope), new Keyframe(t1, v1, slope, 0f));
        }
        public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
        public static AnimationCurve Constant(float t0, float t1, float v) => new AnimationCurve(new Keyframe(t0, v), new Keyframe(t1, v));
    }
}

// Stand-in for DOTween's entry points (DG.Tweening.DOTween, DOVirtual) and its update loop on the engine's frames.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent runner;

        internal static void Add(Tween t)
        {
            tweens.Add(t);
            Init();
        }

        /// <summary>Creates the runner that advances the tweens with the frames (the first tween does it if nothing called Init).</summary>
        public static void Init()
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
        }

        internal static void Remove(Tween t) => tweens.Remove(t);
        // A new launch of the player (Engine.Reset) has no tween.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void HookReset() => UnityEngine.StandIn.Engine.Resetting += () => tweens.Clear();

        // Advances the playing tweens of one update kind by a frame; a tween that throws (a destroyed target, a failing callback) is killed alone.
        internal static void Update(UpdateType type, float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || !t.isPlaying || t.updateType != type) continue;
                try { t.Advance(t.isIndependentUpdate ? unscaledDeltaTime : deltaTime); }
                catch (Exception e)
                {
                    Debug.LogWarning("DOTween: a tween was killed after an error in its target or callbacks: " + e);
                    t.DoKill();
                }
            }
        }

        public static Sequence Sequence() => new Sequence();

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => new TweenerCore<float, float, FloatOptions>(PluginsManager.Float, getter, setter, endValue, duration);
        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
            => new TweenerCore<int, int, NoOptions>(PluginsManager.Int, getter, setter, endValue, duration);
        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
            => new TweenerCore<Vector2, Vector2, VectorOptions>(PluginsManager.Vector2, getter, setter, endValue, duration);
        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
            => new TweenerCore<Vector3, Vector3, VectorOptions>(PluginsManager.Vector3, getter, setter, endValue, duration);
        public static TweenerCore<Vector4, Vector4, VectorOptions> To(DOGetter<Vector4> getter, DOSetter<Vector4> setter, Vector4 endValue, float duration)
            => new TweenerCore<Vector4, Vector4, VectorOptions>(PluginsManager.Vector4, getter, setter, endValue, duration);
        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
            => new TweenerCore<Color, Color, ColorOptions>(PluginsManager.Color, getter, setter, endValue, duration);

        // A virtual tween: only calls setter with values from startValue to endValue.
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            float v = startValue;
            return To(() => v, x => { v = x; setter(x); }, endValue, duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            var t = To(getter, setter, new Color(0, 0, 0, endValue), duration);
            t.plugOptions.alphaOnly = true;
            return t;
        }

        internal static TweenerCore<Quaternion, Vector3, QuaternionOptions> ToRotation(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration, RotateMode mode)
        {
            var t = new TweenerCore<Quaternion, Vector3, QuaternionOptions>(PluginsManager.Quaternion, getter, setter, endValue, duration);
            t.plugOptions.rotateMode = mode;
            t.isRelative = mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd;
            return t;
        }

        static bool Matches(Tween t, object targetOrId) => Equals(t.id, targetOrId) || Equals(t.target, targetOrId);

        static List<Tween> Filter(object targetOrId, bool playingOnly)
        {
            var found = new List<Tween>();
            foreach (var t in tweens)
                if (t.active && (!playingOnly || t.isPlaying) && Matches(t, targetOrId)) found.Add(t);
            return found;
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            var found = Filter(targetOrId, false);
            foreach (var t in found) t.Kill(complete);
            return found.Count;
        }

        public static int Complete(object targetOrId, bool withCallbacks = false)
        {
            var found = Filter(targetOrId, false);
            foreach (var t in found) TweenExtensions.DoComplete(t, withCallbacks);
            return found.Count;
        }

        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false) => Filter(targetOrId, alsoCheckIfIsPlaying).Count > 0;

        public static List<Tween> TweensById(object id, bool playingOnly = false, List<Tween> fillableList = null)
            => Fill(id, playingOnly, fillableList, true);

        public static List<Tween> TweensByTarget(object target, bool playingOnly = false, List<Tween> fillableList = null)
            => Fill(target, playingOnly, fillableList, false);

        static List<Tween> Fill(object key, bool playingOnly, List<Tween> list, bool byId)
        {
            list?.Clear();
            foreach (var t in tweens)
                if (t.active && (!playingOnly || t.isPlaying) && Equals(byId ? t.id : t.target, key)) (list ??= new List<Tween>()).Add(t);
            return list;
        }
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
            => DOTween.To(x => onVirtualUpdate(x), from, to, duration);
        // A tween of no value that calls back once its delay has passed.
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
            => DOTween.To(x => { }, 0f, 1f, delay).SetUpdate(ignoreTimeScale).OnComplete(callback);
    }

    // The hidden object whose frame messages move the tweens.
    sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Update(UpdateType.Normal, Time.deltaTime, Time.unscaledDeltaTime);
        void LateUpdate() => DOTween.Update(UpdateType.Late, Time.deltaTime, Time.unscaledDeltaTime);
        void FixedUpdate() => DOTween.Update(UpdateType.Fixed, Time.fixedDeltaTime, Time.fixedUnscaledDeltaTime);
    }
}

// Stand-in for DOTween's tween settings and controls (DG.Tweening.TweenSettingsExtensions, TweenExtensions).
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetId<T>(this T t, object id) where T : Tween { if (t != null) t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { if (t != null) t.target = target; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { if (t != null) t.autoKill = autoKillOnCompletion; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (t != null) t.delay = delay; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { if (t != null) t.isRelative = isRelative; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { if (t != null) t.isSpeedBased = isSpeedBased; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            if (t == null) return t;
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t == null) return t;
            t.ease = ease;
            t.customEase = null;
            return t;
        }

        public static T SetEase<T>(this T t, EaseFunction customEase) where T : Tween
        {
            if (t != null) t.customEase = customEase;
            return t;
        }

        /// <summary>
        /// Uses UpdateType.Normal; DOTween uses its default update type, which is Normal unless
        /// changed.
        /// </summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween => SetUpdate(t, UpdateType.Normal, isIndependentUpdate);

        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween
        {
            if (t == null) return t;
            t.updateType = updateType;
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onKill = action; return t; }

        // Each step adds its change to the target's current colour instead of setting it, so tweens on one target add together.
        public static TweenerCore<Color, Color, ColorOptions> Blendable(this TweenerCore<Color, Color, ColorOptions> t)
        {
            if (t == null) return t;
            var getter = t.getter;
            var setter = t.setter;
            Color? last = null;
            t.setter = x =>
            {
                setter(getter() + (x - (last ?? t.startValue)));
                last = x;
            };
            return t;
        }

        public static TweenerCore<Color, Color, ColorOptions> SetOptions(this TweenerCore<Color, Color, ColorOptions> t, bool alphaOnly)
        {
            if (t != null) t.plugOptions.alphaOnly = alphaOnly;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static bool IsActive(this Tween t) => t != null && t.active;
        public static float Duration(this Tween t, bool includeLoops = true) => t == null ? 0 : includeLoops ? t.LoopsDuration : t.duration;
        public static float Elapsed(this Tween t, bool includeLoops = true)
            => t == null ? 0 : includeLoops || t.duration <= 0 ? t.fullPosition : t.fullPosition - t.completedLoops * t.duration;

        public static T Play<T>(this T t) where T : Tween { if (t != null && t.active) t.isPlaying = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { if (t != null && t.active) t.isPlaying = false; return t; }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete) DoComplete(t, true);
            t.DoKill();
        }

        public static void Complete(this Tween t) => DoComplete(t, true);
        public static void Complete(this Tween t, bool withCallbacks) => DoComplete(t, withCallbacks);

        /// <summary>
        /// Without callbacks, neither onUpdate nor onComplete runs here; in DOTween that flag
        /// covers only the callbacks inside a Sequence.
        /// </summary>
        internal static void DoComplete(Tween t, bool withCallbacks)
        {
            if (t == null || !t.active || t.loops < 0) return;
            t.elapsedDelay = t.delay;
            t.Goto(t.LoopsDuration, withCallbacks);
            if (t.active && !withCallbacks && t.autoKill) t.DoKill();
        }

        // Back to the start (before the delay) and playing again.
        public static void Restart(this Tween t)
        {
            if (t == null || !t.active) return;
            t.elapsedDelay = 0;
            t.fullPosition = 0;
            t.isComplete = false;
            if (t.startupDone) t.Goto(0, false);
            (t as Sequence)?.ResetPlayhead();
            t.isPlaying = true;
        }

        public static CustomYieldInstruction WaitForCompletion(this Tween t) => new WaitForTween(t);

        public static Tweener DOTimeScale(this Tween t, float endValue, float duration)
            => DOTween.To(() => t.timeScale, x => t.timeScale = x, endValue, duration).SetTarget(t);

        sealed class WaitForTween : CustomYieldInstruction
        {
            readonly Tween t;
            public WaitForTween(Tween t) { this.t = t; }
            public override bool keepWaiting => t != null && t.active && !t.isComplete;
        }
    }
}

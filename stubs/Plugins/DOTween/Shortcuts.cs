// Stand-in for DOTween's shortcut extensions on engine objects (DG.Tweening.ShortcutExtensions and its modules).
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using Random = UnityEngine.Random;

namespace DG.Tweening
{
    public enum ShakeRandomnessMode { Full }

    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
        public static int DOKill(this Material target, bool complete = false) => DOTween.Kill(target, complete);
        public static int DOComplete(this Component target, bool withCallbacks = false) => DOTween.Complete(target, withCallbacks);

        /// <summary>
        /// snapping is ignored in this stub, as in every shortcut here that takes it; DOTween
        /// rounds the tweened values to whole numbers when it is set.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.position, x => target.position = x, endValue, duration).SetTarget(target);

        public static TweenerCore<float, float, FloatOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.position.y, y => { var p = target.position; p.y = y; target.position = p; }, endValue, duration).SetTarget(target);

        public static TweenerCore<float, float, FloatOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.localPosition.x, x => { var p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration).SetTarget(target);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
            => DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration).SetTarget(target);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
            => DOScale(target, new Vector3(endValue, endValue, endValue), duration);

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => DOTween.ToRotation(() => target.rotation, x => target.rotation = x, endValue, duration, mode).SetTarget(target);

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => DOTween.ToRotation(() => target.localRotation, x => target.localRotation = x, endValue, duration, mode).SetTarget(target);

        // Moves by byValue, adding to what other tweens do to the same position.
        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            var applied = Vector3.zero;
            return DOTween.To(() => applied, x => { target.position += x - applied; applied = x; }, byValue, duration).SetTarget(target);
        }

        public static Tweener DOBlendableLocalRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var applied = Vector3.zero;
            return DOTween.To(() => applied, x =>
            {
                target.localRotation = target.localRotation * Quaternion.Inverse(Quaternion.Euler(applied)) * Quaternion.Euler(x);
                applied = x;
            }, byValue, duration).SetTarget(target);
        }

        // Bounces the scale from its start by punch, swinging back vibrato times and settling at the start.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
            => new OffsetTweener(() => target.localScale, x => target.localScale = x, duration, (start, p) => start + punch * Punch(p, vibrato, elasticity)).SetTarget(target);

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full)
            => DOShakePosition(target, duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping, fadeOut, randomnessMode);

        /// <summary>
        /// randomnessMode is ignored here; DOTween also offers a Harmonic mode that changes the
        /// shake pattern.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full)
        {
            var path = ShakePath(duration, strength, vibrato, randomness, fadeOut);
            return new OffsetTweener(() => target.position, x => target.position = x, duration, (start, p) => start + path(p)).SetTarget(target);
        }

        // Moves to endValue in numJumps arcs of height jumpPower.
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            // DOTween's DOJump returns a Sequence, while this stub returns a single tween.
            int jumps = Math.Max(numJumps, 1);
            return new OffsetTweener(() => target.position, x => target.position = x, duration, (start, p) =>
            {
                float f = p * jumps - (float)Math.Floor(p * jumps);
                if (p >= 1) f = 0;
                return Vector3.LerpUnclamped(start, endValue, p) + Vector3.up * (jumpPower * 4 * f * (1 - f));
            }).SetTarget(target);
        }

        internal static float Punch(float p, int vibrato, float elasticity)
        {
            if (p <= 0 || p >= 1) return 0;
            float s = (float)Math.Sin(p * Math.Max(vibrato, 1) * Math.PI);
            if (s < 0) s *= elasticity;
            return s * (1 - p);
        }

        // A path of random offsets, about vibrato a second, each turning at most randomness degrees from the last, starting and ending at zero.
        internal static Func<float, Vector3> ShakePath(float duration, Vector3 strength, int vibrato, float randomness, bool fadeOut)
        {
            int count = Math.Max(2, (int)(vibrato * duration));
            var points = new Vector3[count + 1];
            var dir = Random.insideUnitSphere.normalized;
            for (int i = 1; i < count; i++)
            {
                float fade = fadeOut ? 1 - (float)i / count : 1;
                dir = Quaternion.Euler(Random.Range(-randomness, randomness), Random.Range(-randomness, randomness), Random.Range(-randomness, randomness)) * dir;
                points[i] = Vector3.Scale(i % 2 == 0 ? dir : -dir, strength) * fade;
            }
            return p =>
            {
                float x = Mathf.Clamp01(p) * count;
                int i = Math.Min((int)x, count - 1);
                return Vector3.LerpUnclamped(points[i], points[i + 1], x - i);
            };
        }
    }

    // A tween whose value is worked out from the start value and the eased progress (punch, shake, jump).
    sealed class OffsetTweener : Tweener
    {
        readonly DOGetter<Vector3> getter;
        readonly DOSetter<Vector3> setter;
        readonly Func<Vector3, float, Vector3> evaluate;
        Vector3 start;

        internal OffsetTweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, Func<Vector3, float, Vector3> evaluate)
        {
            this.getter = getter;
            this.setter = setter;
            this.duration = duration;
            this.evaluate = evaluate;
        }

        internal override void Startup() => start = getter();
        internal override void Apply(float pos, int loop, bool forward) => setter(evaluate(start, EasedProgress(pos, loop)));
    }
}

// Stand-in for DOTween's value plug-ins and their options (DG.Tweening.Plugins, DG.Tweening.Plugins.Options).
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions { }
    /// <summary>
    /// This is empty here, so the snapping that DOTween's FloatOptions holds cannot be set.
    /// </summary>
    public struct FloatOptions { }
    /// <summary>
    /// This is empty here, while DOTween's VectorOptions holds snapping and an axis constraint.
    /// </summary>
    public struct VectorOptions { }
    public struct ColorOptions { public bool alphaOnly; }
    public struct QuaternionOptions { public RotateMode rotateMode; }
}

namespace DG.Tweening.Plugins
{
    // How one kind of value is read, measured and interpolated.
    public abstract class TweenPlugin<T1, T2, TPlugOptions> where TPlugOptions : struct
    {
        public abstract T2 ConvertToStartValue(TweenerCore<T1, T2, TPlugOptions> t, T1 value);
        public abstract T2 Add(T2 a, T2 b);
        public abstract T2 Change(TweenerCore<T1, T2, TPlugOptions> t);
        public abstract float Distance(T2 change);
        // The value at progress p (1 per loop done, eased within the loop).
        public abstract T1 Evaluate(TweenerCore<T1, T2, TPlugOptions> t, float p);
    }

    // Values with + and * by a float: start + change * p.
    sealed class LinearPlugin<T, TPlugOptions> : TweenPlugin<T, T, TPlugOptions> where TPlugOptions : struct
    {
        readonly Func<T, T, T> add, sub;
        readonly Func<T, float, T> scale;
        readonly Func<T, float> length;

        public LinearPlugin(Func<T, T, T> add, Func<T, T, T> sub, Func<T, float, T> scale, Func<T, float> length)
        {
            this.add = add; this.sub = sub; this.scale = scale; this.length = length;
        }

        public override T ConvertToStartValue(TweenerCore<T, T, TPlugOptions> t, T value) => value;
        public override T Add(T a, T b) => add(a, b);
        public override T Change(TweenerCore<T, T, TPlugOptions> t) => sub(t.endValue, t.startValue);
        public override float Distance(T change) => length(change);
        public override T Evaluate(TweenerCore<T, T, TPlugOptions> t, float p) => add(t.startValue, scale(t.changeValue, p));
    }

    sealed class IntPlugin : TweenPlugin<int, int, NoOptions>
    {
        public override int ConvertToStartValue(TweenerCore<int, int, NoOptions> t, int value) => value;
        public override int Add(int a, int b) => a + b;
        public override int Change(TweenerCore<int, int, NoOptions> t) => t.endValue - t.startValue;
        public override float Distance(int change) => Math.Abs(change);
        public override int Evaluate(TweenerCore<int, int, NoOptions> t, float p) => (int)MathF.Round(t.startValue + t.changeValue * p);
    }

    sealed class ColorPlugin : TweenPlugin<Color, Color, ColorOptions>
    {
        public override Color ConvertToStartValue(TweenerCore<Color, Color, ColorOptions> t, Color value) => value;
        public override Color Add(Color a, Color b) => a + b;
        public override Color Change(TweenerCore<Color, Color, ColorOptions> t)
        {
            var c = t.endValue - t.startValue;
            return t.plugOptions.alphaOnly ? new Color(0, 0, 0, c.a) : c;
        }
        public override float Distance(Color c) => MathF.Sqrt(c.r * c.r + c.g * c.g + c.b * c.b + c.a * c.a);
        public override Color Evaluate(TweenerCore<Color, Color, ColorOptions> t, float p)
        {
            var v = t.startValue + t.changeValue * p;
            if (!t.plugOptions.alphaOnly) return v;
            // Only the alpha moves: the colour channels stay as the target has them.
            var current = t.getter();
            current.a = v.a;
            return current;
        }
    }

    // Rotations tweened through Euler angles; Fast takes the shortest way round on each axis.
    sealed class QuaternionPlugin : TweenPlugin<Quaternion, Vector3, QuaternionOptions>
    {
        public override Vector3 ConvertToStartValue(TweenerCore<Quaternion, Vector3, QuaternionOptions> t, Quaternion value) => value.eulerAngles;
        public override Vector3 Add(Vector3 a, Vector3 b) => a + b;
        public override Vector3 Change(TweenerCore<Quaternion, Vector3, QuaternionOptions> t)
        {
            var c = t.endValue - t.startValue;
            if (t.plugOptions.rotateMode == RotateMode.Fast && !t.isRelative)
                c = new Vector3(Mathf.DeltaAngle(0, c.x), Mathf.DeltaAngle(0, c.y), Mathf.DeltaAngle(0, c.z));
            return c;
        }
        public override float Distance(Vector3 change) => change.magnitude;
        /// <summary>
        /// WorldAxisAdd and LocalAxisAdd come out here as plain Euler sums, whereas DOTween turns
        /// the rotation about the world or local axes.
        /// </summary>
        public override Quaternion Evaluate(TweenerCore<Quaternion, Vector3, QuaternionOptions> t, float p) => Quaternion.Euler(t.startValue + t.changeValue * p);
    }

    static class PluginsManager
    {
        internal static readonly LinearPlugin<float, FloatOptions> Float = new LinearPlugin<float, FloatOptions>((a, b) => a + b, (a, b) => a - b, (a, p) => a * p, MathF.Abs);
        internal static readonly LinearPlugin<Vector2, VectorOptions> Vector2 = new LinearPlugin<Vector2, VectorOptions>((a, b) => a + b, (a, b) => a - b, (a, p) => a * p, a => a.magnitude);
        internal static readonly LinearPlugin<Vector3, VectorOptions> Vector3 = new LinearPlugin<Vector3, VectorOptions>((a, b) => a + b, (a, b) => a - b, (a, p) => a * p, a => a.magnitude);
        internal static readonly LinearPlugin<Vector4, VectorOptions> Vector4 = new LinearPlugin<Vector4, VectorOptions>((a, b) => a + b, (a, b) => a - b, (a, p) => a * p, a => a.magnitude);
        internal static readonly IntPlugin Int = new IntPlugin();
        internal static readonly ColorPlugin Color = new ColorPlugin();
        internal static readonly QuaternionPlugin Quaternion = new QuaternionPlugin();
    }
}

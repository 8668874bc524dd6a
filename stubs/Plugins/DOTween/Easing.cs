// Stand-in for DOTween's easing (DG.Tweening.Ease, EaseFunction, Core.Easing.EaseManager): the standard easing equations.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// DOTween's Ease also has Flash, InFlash, OutFlash and InOutFlash, which this stub lacks.
    /// </summary>
    public enum Ease
    {
        Unset, Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint,
        InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce,
    }

    // A custom ease: eased progress at time of duration (overshootOrAmplitude and period as the Back and Elastic eases use them).
    public delegate float EaseFunction(float time, float duration, float overshootOrAmplitude, float period);
}

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        const float HalfPi = MathF.PI / 2, TwoPi = MathF.PI * 2;
        // The Back overshoot and the Elastic amplitude (at least 1) and period (a fraction of the duration).
        const float Overshoot = 1.70158f, Amplitude = 1, Period = 0.3f;

        // Eased progress (0 at the start, 1 at the end; Back and Elastic overshoot) for time in [0, duration].
        public static float Evaluate(Ease ease, EaseFunction customEase, float time, float duration)
        {
            if (customEase != null) return customEase(time, duration, Overshoot, Period);
            if (duration <= 0) return 1;
            float t = time / duration, s = Overshoot;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - MathF.Cos(t * HalfPi);
                case Ease.OutSine: return MathF.Sin(t * HalfPi);
                case Ease.InOutSine: return -0.5f * (MathF.Cos(MathF.PI * t) - 1);
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return -t * (t - 2);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -2 * t * t + 4 * t - 1;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: t -= 1; return t * t * t + 1;
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 + 4 * (t - 1) * (t - 1) * (t - 1);
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: t -= 1; return 1 - t * t * t * t;
                case Ease.InOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - 8 * MathF.Pow(t - 1, 4);
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: t -= 1; return t * t * t * t * t + 1;
                case Ease.InOutQuint: return t < 0.5f ? 16 * MathF.Pow(t, 5) : 1 + 16 * MathF.Pow(t - 1, 5);
                case Ease.InExpo: return t <= 0 ? 0 : MathF.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - MathF.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                    return t < 0.5f ? 0.5f * MathF.Pow(2, 20 * t - 10) : 1 - 0.5f * MathF.Pow(2, -20 * t + 10);
                case Ease.InCirc: return 1 - MathF.Sqrt(1 - t * t);
                case Ease.OutCirc: t -= 1; return MathF.Sqrt(1 - t * t);
                case Ease.InOutCirc: return t < 0.5f ? 0.5f * (1 - MathF.Sqrt(1 - 4 * t * t)) : 0.5f * (MathF.Sqrt(1 - (2 * t - 2) * (2 * t - 2)) + 1);
                case Ease.InElastic: return 1 - Elastic(1 - t);
                case Ease.OutElastic: return Elastic(t);
                case Ease.InOutElastic:
                    return t < 0.5f ? 0.5f * (1 - Elastic(1 - 2 * t)) : 0.5f * (1 + Elastic(2 * t - 1));
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.InOutBack:
                    s *= 1.525f;
                    return t < 0.5f ? 2 * t * t * ((s + 1) * 2 * t - s) : 1 + 2 * (t - 1) * (t - 1) * ((s + 1) * 2 * (t - 1) + s);
                case Ease.InBounce: return 1 - Bounce(1 - t);
                case Ease.OutBounce: return Bounce(t);
                case Ease.InOutBounce: return t < 0.5f ? 0.5f * (1 - Bounce(1 - 2 * t)) : 0.5f * (1 + Bounce(2 * t - 1));
                default: return -t * (t - 2); // Unset: the default ease, OutQuad
            }
        }

        // Damped sine settling at 1.
        static float Elastic(float t)
        {
            if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
            float phase = Period / TwoPi * MathF.Asin(1 / Amplitude);
            return Amplitude * MathF.Pow(2, -10 * t) * MathF.Sin((t - phase) * TwoPi / Period) + 1;
        }

        static float Bounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}

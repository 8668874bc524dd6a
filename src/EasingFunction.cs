using System;
using System.Collections.Generic;

/// <summary>
/// Easing curves for the tween components: each function maps progress 0..1 between start and end.
/// </summary>
public static class EasingFunction
{
    public enum Ease
    {
        Linear,
        EaseInQuad,
        EaseOutQuad,
        EaseInOutQuad,
        EaseInCubic,
        EaseOutCubic,
        EaseInOutCubic,
        EaseInSine,
        EaseOutSine,
        EaseInOutSine,
    }

    public delegate float Function(float start, float end, float value);

    /// <summary>
    /// Filled lazily, so each ease builds its closure once and later lookups reuse it.
    /// </summary>
    private static readonly Dictionary<Ease, Function> cache = new Dictionary<Ease, Function>();

    /// <summary>
    /// Progress outside 0..1 is clamped, so a tween past its end stays at the end value.
    /// </summary>
    public static Function GetEasingFunctionFromCache(Ease ease)
    {
        if (!cache.TryGetValue(ease, out var function))
        {
            Func<float, float> curve = Curve(ease);
            // Example: start 10, end 20, value 0.5 with EaseInQuad gives 10 + 10 * 0.25 = 12.5.
            function = (start, end, value) => start + (end - start) * curve(Math.Clamp(value, 0f, 1f));
            cache[ease] = function;
        }
        return function;
    }

    private static Func<float, float> Curve(Ease ease)
    {
        switch (ease)
        {
            case Ease.EaseInQuad: return t => t * t;
            case Ease.EaseOutQuad: return t => 1f - (1f - t) * (1f - t);
            // Both branches give 0.5 at t = 0.5, so the curve has no jump where they meet.
            case Ease.EaseInOutQuad: return t => t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case Ease.EaseInCubic: return t => t * t * t;
            case Ease.EaseOutCubic: return t => 1f - (1f - t) * (1f - t) * (1f - t);
            // At t = 0.5 both branches give 4 * 0.125 = 0.5, which keeps the halves joined.
            case Ease.EaseInOutCubic: return t => t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
            case Ease.EaseInSine: return t => 1f - MathF.Cos(t * MathF.PI / 2f);
            case Ease.EaseOutSine: return t => MathF.Sin(t * MathF.PI / 2f);
            case Ease.EaseInOutSine: return t => (1f - MathF.Cos(t * MathF.PI)) / 2f;
            // Linear and any unlisted value map progress straight through.
            default: return t => t;
        }
    }
}

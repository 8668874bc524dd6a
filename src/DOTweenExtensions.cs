using DG.Tweening;

/// <summary>
/// Easing curves for tweens beyond DOTween's built-in Ease values.
/// </summary>
public static class DOTweenExtensions
{
    /// <summary>
    /// The cubic Bezier from (0,0) to (1,1) with control points (x1,y1) and (x2,y2), read as
    /// progress over time: for a tween's elapsed fraction x it gives the y where the curve reaches x.
    /// </summary>
    public static EaseFunction CubicBezier(float x1, float y1, float x2, float y2)
    {
        return (time, duration, overshootOrAmplitude, period) =>
        {
            float x = duration <= 0f ? 1f : System.Math.Clamp(time / duration, 0f, 1f);
            // Bisection on the curve parameter: x(s) rises from 0 to 1 for control x in [0,1].
            float lo = 0f, hi = 1f, s = x;
            for (int i = 0; i < 24; i++)
            {
                s = (lo + hi) * 0.5f;
                if (Bezier(s, x1, x2) < x) lo = s; else hi = s;
            }
            return Bezier(s, y1, y2);
        };
    }

    static float Bezier(float s, float p1, float p2)
    {
        float u = 1f - s;
        return 3f * u * u * s * p1 + 3f * u * s * s * p2 + s * s * s;
    }
}

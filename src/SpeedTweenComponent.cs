/*
 * Game component holding from, to, duration, easing and elapsed time for a float tween.
 */
using Entitas;

[Game]
public class SpeedTweenComponent : IComponent
{
    public float from;
    public float to;
    
    public float duration;
    public EasingFunction.Ease ease;

    public float elapsed;
}

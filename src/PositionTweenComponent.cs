/*
 * Tween settings (from, to, duration, ease, delay, elapsed and pause state) plus a completion
 * callback.
 */
using Entitas;
using UnityEngine;

[Game]
public class PositionTweenComponent : IComponent {
    public Vector3 from;
    public Vector3 to;
    public float duration;
    public EasingFunction.Ease ease;
    public float elapsed;
    public float delay;
    public bool isPaused;

  public System.Action completeCallback;
}

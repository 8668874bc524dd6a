/*
 * Entitas Game component holding tween state between two Vector3 values, with easing, elapsed
 * time, delay, a pause flag and an Action completion callback.
 */
using System;
using UnityEngine;
using Entitas;

[Game]
public class RotationTweenComponent : IComponent
{
    public Vector3 from;
    public Vector3 to;
    
    public float duration;
    public EasingFunction.Ease ease;

    public float elapsed;

    public float delay;
    public bool isPaused;

    public Action completeCallback;
}

/*
 * Asset that holds a speed tween's start, end, duration and easing.
 */
using UnityEngine;

[System.Serializable]
public class SpeedTweenConfig : ScriptableObject
{
    public float startSpeed;
    public float endSpeed;
    public float duration;
    public EasingFunction.Ease ease;
}

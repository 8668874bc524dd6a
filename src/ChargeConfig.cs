/*
 * Asset storing a charge's travel distance, its duration and its easing curve.
 */
using System;
using UnityEngine;

[Serializable]
public class ChargeConfig : ScriptableObject
{
    public float distance;
    public float duration;
    public EasingFunction.Ease ease;
}

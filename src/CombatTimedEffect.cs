/*
 * Pairs an effect configuration with a float duration value.
 */
using UnityEngine;

public class CombatTimedEffect
{
    public EffectConfigBase effect;
    public float duration;
}

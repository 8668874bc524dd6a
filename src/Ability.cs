/*
 * Serializable ability data: whether it always fires or fires by random chance, which combat
 * events can trigger it as combinable bit flags, and the effect configs it carries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Ability
{
    public ActivateType activateType;
    public ActivationCondition activationCondition;
    /// <summary>
    /// The slider limits this to 0..1, and it is read only when activateType is PROBABILITY.
    /// </summary>
    [Range(0f, 1f)]
    public float activationProbability;
    public List<EffectConfigBase> effects = new List<EffectConfigBase>();
    
    private bool IsProbabilityActivationType
    {
        get { return this.activateType == ActivateType.PROBABILITY; }
    }
    
    public bool RollActivationProbability()
    {
        // Any type other than PROBABILITY passes without rolling. Otherwise a roll of 0.3 against
        // a probability of 0.25 fails, and a roll of 0.2 passes.
        return this.activateType != ActivateType.PROBABILITY ||
               UnityEngine.Random.Range(0f, 1f) <= this.activationProbability;
    }

    private bool IsAbility()
    {
        // This is true only for an exact Ability instance, so a ShipAbility returns false.
        return this.GetType() == typeof(Ability);
    }

    public enum ActivateType
    {
        ALWAYS,
        PROBABILITY,
    }
    
    /// <summary>
    /// Each value is a separate bit, so conditions can be combined. For example, ON_ATTACK |
    /// ON_ROLL_END is 1 + 16 = 17.
    /// </summary>
    [Flags]
    public enum ActivationCondition
    {
        ON_ATTACK                = 1 << 0,
        ON_CAST_SPELL            = 1 << 1,
        ON_ROLL_START            = 1 << 2,
        ON_LAST_SWING_OF_COMBO   = 1 << 3,
        ON_ROLL_END              = 1 << 4,
        ON_FIRST_SWING_OF_COMBO  = 1 << 5,
        ON_SUCCESSFUL_BLOCK      = 1 << 6,
        ON_RECEIVING_HEAL        = 1 << 7,
        ON_DEFEATING_ENEMY       = 1 << 8,
        ON_RECEIVING_HIT         = 1 << 9,
    }
}

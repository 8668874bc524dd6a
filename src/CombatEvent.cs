/*
 * Resolves one combat interaction between two CombatAgents. Invoke computes the value, lets relays
 * on the source and target adjust the live event, applies damage or healing, and returns a pooled
 * CombatLog snapshot. CalculateOutput picks a value path from the event flags (shield, fixed
 * value, trap or formula). For formula damage it runs multipliers, the damage formula, five
 * modifier stages and then resistances, in that order. The class is pooled: PoolInit must run
 * before Init so that the nested info objects exist, and PoolCleanup hands them back.
 */
using UnityEngine;

public class CombatEvent : IGenericPoolable
{
    /// <summary>
    /// Invoke reads the event type and the fixed-value flag from attackEventInfo, while the
    /// calculation helpers mostly read combatEventInfo.attackInfo.
    /// </summary>
    public AttackEventInfo attackEventInfo;
    public CombatEventInfo combatEventInfo;

    public CombatEvent()
    {
    }

    protected CombatEvent(CombatAgent source, CombatAgent target)
    {
        Init(source, target);
    }

    /// <summary>
    /// Sets only the two agents and writes into combatEventInfo, so PoolInit must have run first.
    /// The source may be null, but the target may not, because Invoke dispatches on the target
    /// without a check.
    /// </summary>
    public void Init(CombatAgent source, CombatAgent target)
    {
        combatEventInfo.eventSource = source;
        combatEventInfo.eventTarget = target;
    }

    public CombatLog Invoke()
    {
        // Fixed-value events keep whatever eventVal was placed before Invoke; every other event
        // overwrites it here.
        if (!attackEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.IS_FIXED_VALUE))
            combatEventInfo.eventVal = CalculateOutput();

        // Preprocessing listeners receive the live event before the switch, so any change they
        // make to eventVal or flags affects the damage or healing applied below. Source-side
        // relays are skipped when there is no source agent.
        if (combatEventInfo.eventSource != null)
            combatEventInfo.eventSource.combatRelays.preprocessingSourceEvents.Dispatch(this);
        combatEventInfo.eventTarget.combatRelays.preprocessingTargetedEvents.Dispatch(this);
        
        // Event types other than ATTACK and HEAL apply nothing to the target, but they still run
        // the relays and produce a log.
        switch (attackEventInfo.attackInfo.eventType)
        {
            case CombatEventType.ATTACK:
            {
                if (combatEventInfo.eventSource != null)
                    combatEventInfo.eventSource.combatRelays.preAttackEvents.Dispatch(this);
                combatEventInfo.eventTarget.combatRelays.preAttackReceiveEvents.Dispatch(this);
                combatEventInfo.eventTarget.TakeDamage(this);
                break;
            }
            case CombatEventType.HEAL:
            {
                // The healing flag is set on both attack info copies so that readers of either one
                // see it.
                attackEventInfo.attackInfo.eventFlags |= CombatEventFlags.IS_HEALING;
                combatEventInfo.attackInfo.eventFlags |= CombatEventFlags.IS_HEALING;
                if (combatEventInfo.eventSource != null)
                    combatEventInfo.eventSource.combatRelays.preHealingEvents.Dispatch(this);
                combatEventInfo.eventTarget.Heal(this);
                break;
            }
        }
        
        // The log is a separate pooled object that copies both info objects after damage or
        // healing was applied, so it records the final state; postprocessing listeners receive it
        // before it is returned.
        var log = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<CombatLog>();
        log.Init(attackEventInfo, combatEventInfo);
        if (combatEventInfo.eventSource != null)
            combatEventInfo.eventSource.combatRelays.postprocessingSourceEvents.Dispatch(log);
        combatEventInfo.eventTarget.combatRelays.postprocessingTargetedEvents.Dispatch(log);

        return log;
    }

    /// <summary>
    /// Returns the integer value for the event. The first matching case wins: a shielded attack
    /// gives 0, FURRIENDLY_SHIP gives 1, then come fixed value, trap damage and finally the general
    /// formula.
    /// </summary>
    private int CalculateOutput()
    {
        if (combatEventInfo.attackInfo.eventType == CombatEventType.ATTACK && combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.HIT_SHIELD))
        {
            return 0;
        }
        
        if (combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.FURRIENDLY_SHIP))
        {
            return 1;
        }

        if (combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.IS_FIXED_VALUE))
        {
            // Applies resistances to the existing eventVal, rounds up, then clamps the result to
            // the configured minimum and maximum damage caps.
            return (int)Mathf.Clamp(Mathf.CeilToInt(ApplyPostModifierCalculations(combatEventInfo.eventVal)), AddressableSingletonScriptableObject<GameConfig>.Instance.combatDamageConfig.minDamageCap, AddressableSingletonScriptableObject<GameConfig>.Instance.combatDamageConfig.maxDamageCap);
        }

        if (combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.IS_TRAP_DAMAGE))
        {
            // Trap damage is a percentage of the target's maximum health. The percentage comes
            // from the source's base strength, or from attackInfo.sourceStats when there is no
            // source agent.
            var sourceAttackPercent = combatEventInfo.eventSource != null ? combatEventInfo.eventSource.stats.strStat.baseValue : combatEventInfo.attackInfo.sourceStats.strStat.baseValue;
            // Example: max health 200 and a percentage of 15 give ceil(30) = 30, and a trap
            // resistance multiplier of 0.8 then gives ceil(24) = 24. This path is not clamped to
            // the damage caps.
            return Mathf.CeilToInt(Mathf.CeilToInt(combatEventInfo.eventTarget.health.maxValue * (sourceAttackPercent / 100f)) * combatEventInfo.eventTarget.advancedStats.GetResistanceAsMultiplier(AdvancedStatType.TRAP_DAMAGE_RESISTANCE_PERCENTAGE));
        }
        
        // The DamageMultiplier is borrowed from the pool and returned before the method ends.
        var damage = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<DamageMultiplier>();
        damage.Init(combatEventInfo.attackInfo.sourceStats);
        ApplyMultipliers(damage, out var flatMultiplier);
        
        // Multipliers must be folded in first, because the formula takes both the combined
        // DamageMultiplier and the product of the flat parts.
        float baseValue = CombatHelper.ApplyDamageFormula(combatEventInfo.attackInfo.eventType, damage, flatMultiplier, combatEventInfo.eventTarget.stats);
        
        baseValue = ApplyModifierCalculations(baseValue);
        
        // Resistances and negation apply only when the event type is ATTACK; healing goes through
        // the formula and modifiers only.
        if (attackEventInfo.attackInfo.eventType == CombatEventType.ATTACK)
        {
            baseValue = ApplyPostModifierCalculations(baseValue);
        }

        // Stays 0 when the damage was negated, including by the roll inside the post-modifier step
        // just above, and in that case the cap clamp is skipped.
        var result = 0;
        if (!(combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.DAMAGE_NEGATED)))
        {
            // Player-aligned sources round up and all others truncate: 12.3 becomes 13 for a
            // player-aligned source and 12 otherwise.
            if (attackEventInfo.source != null && attackEventInfo.source.IsPlayerAligned())
            {
                result = Mathf.CeilToInt(baseValue);
            }
            else
            {
                result = (int)baseValue;
            }
            result = (int)Mathf.Clamp(result, AddressableSingletonScriptableObject<GameConfig>.Instance.combatDamageConfig.minDamageCap, AddressableSingletonScriptableObject<GameConfig>.Instance.combatDamageConfig.maxDamageCap);
        }

        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool<DamageMultiplier>(damage);
        return result;
    }

    /// <summary>
    /// Applies the attack's parameter modifiers in five fixed stages. Each stage sees the value
    /// left by the one before, so reordering these calls changes the results.
    /// </summary>
    private float ApplyModifierCalculations(float damage)
    {
        combatEventInfo.attackInfo.modifiers.ApplyCombatDamageCalculations(AbilityParameterCalculationType.FLAT_DAMAGE_CALCULATION, ref damage, this);
        combatEventInfo.attackInfo.modifiers.ApplyCombatDamageCalculations(AbilityParameterCalculationType.PERCENTAGE_DAMAGE_ADDITIVE_CALCULATION, ref damage, this);
        combatEventInfo.attackInfo.modifiers.ApplyCombatDamageCalculations(AbilityParameterCalculationType.PERCENTAGE_DAMAGE_MULTIPLICATIVE_CALCULATION, ref damage, this);
        combatEventInfo.attackInfo.modifiers.ApplyCombatDamageCalculations(AbilityParameterCalculationType.FLAT_POST_PERCENTAGE_DAMAGE_CALCULATION, ref damage, this);
        combatEventInfo.attackInfo.modifiers.ApplyCombatDamageCalculations(AbilityParameterCalculationType.FINAL_PERCENTAGE_DAMAGE_CALCULATION, ref damage, this);
        return damage;
    }

    /// <summary>
    /// For attacks, this may negate the hit outright; otherwise it multiplies by each matching
    /// elemental resistance, a general incoming-damage reduction and a burn amplifier. For other
    /// event types, it scales by the target's incoming-healing adjustment and rounds up.
    /// </summary>
    private float ApplyPostModifierCalculations(float damage)
    {
        if (combatEventInfo.attackInfo.eventType == CombatEventType.ATTACK)
        {
            var incomingDamageNegationChance = combatEventInfo.eventTarget.advancedStats.GetModifier(AdvancedStatType.INCOMING_DAMAGE_NEGATE_PERCENTAGE_CHANCE);
            // Integer Random.Range excludes its upper bound, so a roll falls between 0 and 99; a
            // chance of 25 negates on 25 of those 100 outcomes. The DAMAGE_NEGATED flag set here
            // makes CalculateOutput return 0.
            if (incomingDamageNegationChance > 0 && Random.Range(0, 100) < incomingDamageNegationChance)
            {
                combatEventInfo.attackInfo.eventFlags |= CombatEventFlags.DAMAGE_NEGATED;
                return 0;
            }
            // Elemental type is tested as flags, so an attack carrying several elements is
            // multiplied by every matching resistance in turn.
            if (combatEventInfo.attackInfo.eventElementalType.HasFlag(ElementalType.Fire))
            {
                damage *= combatEventInfo.eventTarget.advancedStats.GetResistanceAsMultiplier(AdvancedStatType.FIRE_RESISTANCE_PERCENTAGE);
            }
            if (combatEventInfo.attackInfo.eventElementalType.HasFlag(ElementalType.Ice))
            {
                damage *= combatEventInfo.eventTarget.advancedStats.GetResistanceAsMultiplier(AdvancedStatType.ICE_RESISTANCE_PERCENTAGE);
            }
            if (combatEventInfo.attackInfo.eventElementalType.HasFlag(ElementalType.Thunder))
            {
                damage *= combatEventInfo.eventTarget.advancedStats.GetResistanceAsMultiplier(AdvancedStatType.LIGHTNING_RESISTANCE_PERCENTAGE);
            }
            if (combatEventInfo.attackInfo.eventElementalType.HasFlag(ElementalType.Arcane))
            {
                damage *= combatEventInfo.eventTarget.advancedStats.GetResistanceAsMultiplier(AdvancedStatType.ARCANE_RESISTANCE_PERCENTAGE);
            }
            // An attack with no element is treated as physical.
            if (combatEventInfo.attackInfo.eventElementalType.HasFlag(ElementalType.Physical) || combatEventInfo.attackInfo.eventElementalType == ElementalType.None)
            {
                damage *= combatEventInfo.eventTarget.advancedStats.GetResistanceAsMultiplier(AdvancedStatType.PHYSICAL_RESISTANCE_PERCENTAGE);
            }

            damage *= combatEventInfo.eventTarget.advancedStats.GetResistanceAsMultiplier(AdvancedStatType.INCOMING_DAMAGE_PERCENTAGE_REDUCTION);

            // The burn amplifier applies only to non-fire attacks on a target flagged as burning.
            if (!combatEventInfo.attackInfo.eventElementalType.HasFlag(ElementalType.Fire) && combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.TARGET_IS_BURNING))
            {
                damage *= BurnBuffBehavior.damageAmpMultiplier;
            }
        }
        else
        {
            damage = Mathf.Ceil(damage * combatEventInfo.eventTarget.advancedStats.GetStatAsMultiplier(AdvancedStatType.INCOMING_HEALING_PERCENTAGE_ADJUSTMENT));
        }
        return damage;
    }

    /// <summary>
    /// Folds every multiplier into the DamageMultiplier and multiplies their flat parts together.
    /// Flat parts of 1.2 and 1.5 give 1.8, and an empty list leaves 1.
    /// </summary>
    private void ApplyMultipliers(DamageMultiplier damage, out float flatMultiplier)
    {
        flatMultiplier = 1f;
        foreach (var multiplier in combatEventInfo.attackInfo.multipliers)
        {
            damage.MultiplyMultiplier(multiplier);
            flatMultiplier *= multiplier.GetFlatMultiplier();
        }
    }

    /// <summary>
    /// Takes the nested info objects from the pool; this must run before Init, which writes into
    /// combatEventInfo.
    /// </summary>
    public void PoolInit()
    {
        combatEventInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<CombatEventInfo>();
        attackEventInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<AttackEventInfo>();
    }

    /// <summary>
    /// Returns both nested objects and clears the fields, so the event needs PoolInit again before
    /// reuse.
    /// </summary>
    public void PoolCleanup()
    {
        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool<AttackEventInfo>(attackEventInfo);
        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool<CombatEventInfo>(combatEventInfo);
        attackEventInfo = null;
        combatEventInfo = null;
    }
}

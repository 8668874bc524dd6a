/*
 * Maps ability parameter types to delegates that change a running damage value, and groups each
 * parameter type into a calculation stage. The static constructor fills damageDictionary by hand.
 * It then builds parameterCalculationDictionary by inverting abilityParamCalculationMap, so a
 * parameter type can be looked up to find both its delegate and its stage. Each delegate takes the
 * damage by ref, the combat event and an integer parameter value. It either leaves the damage
 * untouched or adds to or multiplies it. Most delegates first require an ATTACK event and then a
 * matching element, range, event flag or source health state.
 */
using UnityEngine;

using System.Collections.Generic;

public static class AbilityParameterUtility
{
    /// <summary>
    /// Stage groups keyed by calculation type. A parameter type must appear in at most one set,
    /// because the static constructor adds every member as a key of parameterCalculationDictionary.
    /// </summary>
    public static Dictionary<AbilityParameterCalculationType, HashSet<AbilityParameterType>> abilityParamCalculationMap
                    =   new Dictionary<AbilityParameterCalculationType, HashSet<AbilityParameterType>>
                        {
                            {
                                AbilityParameterCalculationType.FLAT_DAMAGE_CALCULATION,
                                new HashSet<AbilityParameterType>
                                {
                                    AbilityParameterType.FLAT_DAMAGE,
                                    AbilityParameterType.FLAT_FIRE_DAMAGE,
                                    AbilityParameterType.FLAT_ICE_DAMAGE,
                                    AbilityParameterType.FLAT_LIGHTNING_DAMAGE,
                                    AbilityParameterType.FLAT_ARCANE_DAMAGE,
                                    AbilityParameterType.FLAT_PHYSICAL_DAMAGE
                                }
                            },
                            // start of percentage additive set
                            {
                                AbilityParameterCalculationType.PERCENTAGE_DAMAGE_ADDITIVE_CALCULATION,
                                new HashSet<AbilityParameterType>
                                {
                                    AbilityParameterType.PERCENTAGE_DAMAGE_ADDITIVE,
                                    AbilityParameterType.PERCENTAGE_FIRE_DAMAGE,
                                    AbilityParameterType.PERCENTAGE_ICE_DAMAGE,
                                    AbilityParameterType.PERCENTAGE_LIGHTNING_DAMAGE,
                                    AbilityParameterType.PERCENTAGE_ARCANE_DAMAGE,
                                    AbilityParameterType.PERCENTAGE_PHYSICAL_DAMAGE,
                                    AbilityParameterType.PERCENTAGE_MELEE_DAMAGE,
                                    AbilityParameterType.PERCENTAGE_DAMAGE_TO_WATER_TARGETS,
                                    AbilityParameterType.PERCENTAGE_DAMAGE_GUNS,
                                    AbilityParameterType.SPECIAL_GOLD_TO_DAMAGE_INCREASE,
                                    AbilityParameterType.PERCENTAGE_LOWHEALTH_BONUS_DAMAGE,
                                    AbilityParameterType.PERCENTAGE_FULLHEALTH_BONUS_DAMAGE,
                                    AbilityParameterType.PERCENTAGE_FULLHEALTH_BONUS_PHYSICAL_DAMAGE

                                }
                            },
                            // start of percentage multiplicative set
                            {
                                AbilityParameterCalculationType.PERCENTAGE_DAMAGE_MULTIPLICATIVE_CALCULATION,
                                new HashSet<AbilityParameterType>
                                {
                                    AbilityParameterType.PERCENTAGE_DAMAGE_MULTIPLICATIVE
                                }
                            },
                            // start of crit calc set
                            {
                                AbilityParameterCalculationType.FINAL_PERCENTAGE_DAMAGE_CALCULATION,
                                new HashSet<AbilityParameterType>
                                {
                                    AbilityParameterType.PERCENTAGE_CRIT_CHANCE
                                }
                            },
                            // start of other
                            {
                                AbilityParameterCalculationType.FLAT_POST_PERCENTAGE_DAMAGE_CALCULATION,
                                new HashSet<AbilityParameterType>
                                {
                                    AbilityParameterType.FLAT_BONUS_DAMAGE
                                }
                            }
                        };

    /// <summary>
    /// A parameter type with no entry here has no damage delegate in this class.
    /// PERCENTAGE_CRIT_DAMAGE is one such type: CritCalc reads it from the source's modifiers
    /// instead.
    /// </summary>
    public static Dictionary<AbilityParameterType, DamageDelegate> damageDictionary = new Dictionary<AbilityParameterType, DamageDelegate>();
    /// <summary>
    /// Inverse of abilityParamCalculationMap, filled only by the static constructor, giving the
    /// stage for each listed parameter type.
    /// </summary>
    public static Dictionary<AbilityParameterType, AbilityParameterCalculationType> parameterCalculationDictionary = new Dictionary<AbilityParameterType, AbilityParameterCalculationType>();

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so registering a delegate twice or listing a type
    /// in two stage sets makes type initialization fail.
    /// </summary>
    static AbilityParameterUtility()
    {
        #region FLAT ADDITIONS

        damageDictionary.Add(AbilityParameterType.FLAT_DAMAGE, FlatDamageCalc);
        damageDictionary.Add(AbilityParameterType.FLAT_FIRE_DAMAGE, FireFlatDamageCalc);

        #endregion

        #region PERCENTAGE ADDITIVE

        // PercentageDamageCalc is also registered for PERCENTAGE_DAMAGE_MULTIPLICATIVE below. The
        // per-value math for the two is identical, and they differ only in which stage set lists
        // them.
        damageDictionary.Add(AbilityParameterType.PERCENTAGE_DAMAGE_ADDITIVE, PercentageDamageCalc);
        damageDictionary.Add(AbilityParameterType.PERCENTAGE_FIRE_DAMAGE, PercentageFireDamageCalc);
        
        //------------------------------------------------------
        // PERCENTAGE_CRITICAL
        //------------------------------------------------------
        damageDictionary.Add(AbilityParameterType.PERCENTAGE_CRIT_CHANCE, CritCalc);

        #endregion

        #region OTHER

        // Reuses FlatDamageCalc, so the value is added whatever the event type. It is added after
        // the percentages, not with the flat damage.
        damageDictionary.Add(AbilityParameterType.FLAT_BONUS_DAMAGE, FlatDamageCalc);

        #endregion

        //------------------------------------------------------
        // PERCENTAGE_MULTIPLICATIVE
        //------------------------------------------------------
        damageDictionary.Add(AbilityParameterType.PERCENTAGE_DAMAGE_MULTIPLICATIVE, PercentageDamageCalc);

        //------------------------------------------------------
        // FLAT ELEMENTAL
        //------------------------------------------------------
        damageDictionary.Add(AbilityParameterType.FLAT_ICE_DAMAGE, IceFlatDamageCalc);
        // The lightning parameter is matched against ElementalType.Thunder inside
        // LightningFlatDamageCalc.
        damageDictionary.Add(AbilityParameterType.FLAT_LIGHTNING_DAMAGE, LightningFlatDamageCalc);
        damageDictionary.Add(AbilityParameterType.FLAT_ARCANE_DAMAGE, ArcaneFlatDamageCalc);
        damageDictionary.Add(AbilityParameterType.FLAT_PHYSICAL_DAMAGE, PhysicalFlatDamageCalc);

        //------------------------------------------------------
        // PERCENTAGE ELEMENTAL
        //------------------------------------------------------
        damageDictionary.Add(AbilityParameterType.PERCENTAGE_ICE_DAMAGE, PercentageIceDamageCalc);
        damageDictionary.Add(AbilityParameterType.PERCENTAGE_LIGHTNING_DAMAGE, PercentageLightningDamageCalc);
        damageDictionary.Add(AbilityParameterType.PERCENTAGE_ARCANE_DAMAGE, PercentageArcaneDamageCalc);
        damageDictionary.Add(AbilityParameterType.PERCENTAGE_PHYSICAL_DAMAGE, PercentagePhysicalDamageCalc);
        
        //------------------------------------------------------
        // MELEEDAMAGE 
        //------------------------------------------------------
        damageDictionary.Add(AbilityParameterType.PERCENTAGE_MELEE_DAMAGE, PercentageMeleeDamageCalc);
        
        //------------------------------------------------------
        // WATER CONDITIONAL 
        //------------------------------------------------------
        damageDictionary.Add(AbilityParameterType.PERCENTAGE_DAMAGE_TO_WATER_TARGETS, PercentageDamageToWaterTargetsCalc);
        
        //------------------------------------------------------
        // GUN DAMAGE CONDITIONAL 
        //------------------------------------------------------
        damageDictionary.Add(AbilityParameterType.PERCENTAGE_DAMAGE_GUNS, PercentageGunDamageCalc);
        
        //------------------------------------------------------
        // GOLD TO DAMAGE 
        //------------------------------------------------------
        damageDictionary.Add(AbilityParameterType.SPECIAL_GOLD_TO_DAMAGE_INCREASE, GoldToDamageCalc);

        //------------------------------------------------------
        // LOW HEALTH BONUS DAMAGE
        //------------------------------------------------------
        damageDictionary.Add(AbilityParameterType.PERCENTAGE_LOWHEALTH_BONUS_DAMAGE, BerserkDamageCalc);

        //------------------------------------------------------
        // FULL HEALTH BONUS DAMAGE
        //------------------------------------------------------
        damageDictionary.Add(AbilityParameterType.PERCENTAGE_FULLHEALTH_BONUS_DAMAGE, FullHealthBonusDamageCalc);
        // The physical variant checks the element first and then reuses the full-health check, so
        // both conditions must hold.
        damageDictionary.Add(AbilityParameterType.PERCENTAGE_FULLHEALTH_BONUS_PHYSICAL_DAMAGE, FullHealthBonusPhysicalDamageCalc);

        // Populating the parameter Calculation dictionary
        foreach (var params_calc_pair in abilityParamCalculationMap)
        {
            var pc_type = params_calc_pair.Key;
            var param_hash = params_calc_pair.Value;

            foreach(var param in param_hash)
            {
                // Throws if param was already added from an earlier set.
                parameterCalculationDictionary.Add(param, pc_type);
            }
        }
    }

    

    
    /// <summary>
    /// Adds val with no event-type or element check, so it also applies to non-ATTACK events. It
    /// backs both FLAT_DAMAGE and FLAT_BONUS_DAMAGE.
    /// </summary>
    static void FlatDamageCalc(ref float damage, CombatEvent combatEvent, int val)
    {
        damage += val;
    }
    
    /// <summary>
    /// Each elemental flat calc adds val only when the event is an ATTACK and its element matches;
    /// otherwise damage is left as is.
    /// </summary>
    static void FireFlatDamageCalc(ref float damage, CombatEvent combatEvent, int val)
    {
        if(combatEvent.attackEventInfo.attackInfo.eventType != CombatEventType.ATTACK)
        {
            return;
        }

        if(combatEvent.attackEventInfo.attackInfo.eventElementalType == ElementalType.Fire)
        {
            damage += val;
        }
    }    

    static void IceFlatDamageCalc(ref float damage, CombatEvent combatEvent, int val)
    {
        if(combatEvent.attackEventInfo.attackInfo.eventType != CombatEventType.ATTACK)
        {
            return;
        }

        if(combatEvent.attackEventInfo.attackInfo.eventElementalType == ElementalType.Ice)
        {
            damage += val;
        }
    }

    static void LightningFlatDamageCalc(ref float damage, CombatEvent combatEvent, int val)
    {
        if(combatEvent.attackEventInfo.attackInfo.eventType != CombatEventType.ATTACK)
        {
            return;
        }

        if(combatEvent.attackEventInfo.attackInfo.eventElementalType == ElementalType.Thunder)
        {
            damage += val;
        }
    }

    static void ArcaneFlatDamageCalc(ref float damage, CombatEvent combatEvent, int val)
    {
        if(combatEvent.attackEventInfo.attackInfo.eventType != CombatEventType.ATTACK)
        {
            return;
        }

        if(combatEvent.attackEventInfo.attackInfo.eventElementalType == ElementalType.Arcane)
        {
            damage += val;
        }
    }

    static void PhysicalFlatDamageCalc(ref float damage, CombatEvent combatEvent, int val)
    {
        if(combatEvent.attackEventInfo.attackInfo.eventType != CombatEventType.ATTACK)
        {
            return;
        }

        // Physical is tested through IsPhysical rather than a single enum value, so every element
        // that method accepts counts.
        if(combatEvent.attackEventInfo.attackInfo.eventElementalType.IsPhysical())
        {
            damage += val;
        }
    }
    
    /// <summary>
    /// Shared scaling step that the other percentage calcs call once their own condition passes.
    /// Non-ATTACK events are left unchanged here even if a caller skipped that check.
    /// </summary>
    static void PercentageDamageCalc(ref float damage, CombatEvent combatEvent, int val)
    {
        if(combatEvent.attackEventInfo.attackInfo.eventType != CombatEventType.ATTACK)
        {
            return;
        }
        // percentage here would be calculated in a 100% scale
        // this means that something with 100 is 100%
        float modifier = 1 + (val * 0.01f);
        // For example, val 25 gives modifier 1.25, so damage 40 becomes 50. Val -100 gives 0, and
        // anything lower makes damage negative.
        damage *= modifier;
    }

    /// <summary>
    /// The ATTACK check here repeats the one inside PercentageDamageCalc. The element test is what
    /// this wrapper adds.
    /// </summary>
    static void PercentageFireDamageCalc(ref float damage, CombatEvent combatEvent, int val)
    {
        if(combatEvent.attackEventInfo.attackInfo.eventType != CombatEventType.ATTACK)
        {
            return;
        }
        if(combatEvent.attackEventInfo.attackInfo.eventElementalType == ElementalType.Fire) // handles fire type only
        {
            PercentageDamageCalc(ref damage, combatEvent, val);
        }
    }

    static void PercentageIceDamageCalc(ref float damage, CombatEvent combatEvent, int val)
    {
        if(combatEvent.attackEventInfo.attackInfo.eventType != CombatEventType.ATTACK)
        {
            return;
        }
        if(combatEvent.attackEventInfo.attackInfo.eventElementalType == ElementalType.Ice) 
        {
            PercentageDamageCalc(ref damage, combatEvent, val);
        }
    }
    static void PercentageLightningDamageCalc(ref float damage, CombatEvent combatEvent, int val)
    {
        if(combatEvent.attackEventInfo.attackInfo.eventType != CombatEventType.ATTACK)
        {
            return;
        }
        if(combatEvent.attackEventInfo.attackInfo.eventElementalType == ElementalType.Thunder)
        {
            PercentageDamageCalc(ref damage, combatEvent, val);
        }
    }

    static void PercentageArcaneDamageCalc(ref float damage, CombatEvent combatEvent, int val)
    {
        if(combatEvent.attackEventInfo.attackInfo.eventType != CombatEventType.ATTACK)
        {
            return;
        }
        if(combatEvent.attackEventInfo.attackInfo.eventElementalType == ElementalType.Arcane)
        {
            PercentageDamageCalc(ref damage, combatEvent, val);
        }
    }

    static void PercentagePhysicalDamageCalc(ref float damage, CombatEvent combatEvent, int val)
    {
        if(combatEvent.attackEventInfo.attackInfo.eventType != CombatEventType.ATTACK)
        {
            return;
        }
        if(combatEvent.attackEventInfo.attackInfo.eventElementalType.IsPhysical())
        {
            PercentageDamageCalc(ref damage, combatEvent, val);
        }
    }

    /// <summary>
    /// Only the range is checked here. PercentageDamageCalc still rejects non-ATTACK events, so
    /// both a MELEE range and an ATTACK type are needed.
    /// </summary>
    static void PercentageMeleeDamageCalc(ref float damage, CombatEvent combatEvent, int val)
    {
        if(combatEvent.attackEventInfo.attackInfo.eventRangeType != RangeType.MELEE)
        {
            return;
        }

        PercentageDamageCalc(ref damage, combatEvent, val);
    }

    static void PercentageDamageToWaterTargetsCalc(ref float damage, CombatEvent combatEvent, int val)
    {
        if(combatEvent.attackEventInfo.attackInfo.eventType != CombatEventType.ATTACK)
        {
            return;
        }
        // HasFlag tests just this bit, so other flags set on the event do not affect the result.
        if(!combatEvent.attackEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.TARGET_IS_WATER_BASED))
        {
            return;
        }

        PercentageDamageCalc(ref damage, combatEvent, val);
    }

    static void PercentageGunDamageCalc(ref float damage, CombatEvent combatEvent, int val)
    {
        if(combatEvent.attackEventInfo.attackInfo.eventType != CombatEventType.ATTACK)
        {
            return;
        }
        if(!combatEvent.attackEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.IS_ATTACK_FROM_GUN))
        {
            return;
        }

        PercentageDamageCalc(ref damage, combatEvent, val);
    }

    static void FullHealthBonusDamageCalc(ref float damage, CombatEvent combatEvent, int val)
    {
        // The full-health condition is read from the combat event's source agent, not from the
        // attack info.
        var sourceAgent = combatEvent.combatEventInfo.eventSource;

        // No source agent means no bonus. Otherwise the health stat must report valueIsMaxed.
        if(sourceAgent is null || !sourceAgent.health.valueIsMaxed)
        {
            return;
        }

        PercentageDamageCalc(ref damage, combatEvent, val);
    }

    /// <summary>
    /// Returns early for non-physical elements before any health lookup is made.
    /// </summary>
    static void FullHealthBonusPhysicalDamageCalc(ref float damage, CombatEvent combatEvent, int val)
    {
        if(!combatEvent.attackEventInfo.attackInfo.eventElementalType.IsPhysical())
        {
            return;
        }

        FullHealthBonusDamageCalc(ref damage, combatEvent, val);
    }

    //GOLD TO DAMAGE INCREASE
    static void GoldToDamageCalc(ref float damage, CombatEvent combatEvent, int val)
    {
        // Reads the live gold total from the shared game-state context at the moment of the hit.
        var currGold = Contexts.sharedInstance.gameState.gold.value.currValue;
        
        // Square-root curve of gold. For example, 10000 gold gives 10000 × 0.0025 = 25, whose
        // square root is 5; 5 × 0.004 = 0.02, so the factor is 1.02.
        float amountIncreased = 1 + (Mathf.Sqrt(currGold * 0.0025f) * 0.004f);

        // Val multiplies the whole factor, including the 1. So val 1 keeps 1.02, while val 2 gives
        // 2.04, which the clamp below cuts to 1.2.
        amountIncreased *= val;
        
        // The multiplier is kept between 1 and 1.2, so this calc never lowers damage and never
        // raises it by more than 20 percent. Val 0 or below clamps to 1.
        amountIncreased = Mathf.Clamp(amountIncreased, 1f, 1.2f );

        damage *= amountIncreased;
    }

    /// <summary>
    /// LOW HEALTH AMPLIFIES DAMAGE (BERSERK EFFECT)
    /// </summary>
    static void BerserkDamageCalc(ref float damage, CombatEvent combatEvent, int val)
    {
        var sourceAgent = combatEvent.combatEventInfo.eventSource;
        // Health fraction of the source, with 1 subtracted from current health first. For example,
        // 100 of 100 gives 0.99 and 76 of 100 gives 0.75. With no source the fraction is 1.
        float healthMultiplier = sourceAgent is null ? 1f : (sourceAgent.health.currValue - 1f) / sourceAgent.health.maxValue;

        // The band edges and the bonus reached at each edge come from game config, so the curve
        // changes without code changes.
        var thresholds = GameConfig.Instance.combatSkillParamConfig.berserkThresholds;
        float finalMultiplier = 1f;

        // Three linear bands, each scaled by val as a percentage. The bonus rises from 0 near full
        // health to mediumThresholdMaxDamage, then to lowThresholdMaxDamage, then toward
        // noHealthMaxDamage at 0.
        if (healthMultiplier > thresholds.mediumHealthThreshold)
        {
            // For example, with a medium threshold of 0.5, a medium max of 0.3 and val 100, a
            // fraction of 0.75 gives 0.25 / 0.5 × 0.3 × 1 = 0.15, so the multiplier is 1.15.
            finalMultiplier += (1f - healthMultiplier) / (1f - thresholds.mediumHealthThreshold) * thresholds.mediumThresholdMaxDamage * (val * 0.01f);
        }
        else if (healthMultiplier > thresholds.lowHealthThreshold)
        {
            var maxDiff = thresholds.lowThresholdMaxDamage - thresholds.mediumThresholdMaxDamage;
            // Starts at the medium-band maximum and interpolates toward lowThresholdMaxDamage as
            // the fraction falls from the medium threshold to the low threshold.
            finalMultiplier += (thresholds.mediumThresholdMaxDamage + (thresholds.mediumHealthThreshold - healthMultiplier) / (thresholds.mediumHealthThreshold - thresholds.lowHealthThreshold) * maxDiff) * (val * 0.01f);
        }
        else
        {
            var maxDiff = thresholds.noHealthMaxDamage - thresholds.lowThresholdMaxDamage;
            // Starts at the low-band maximum and interpolates toward noHealthMaxDamage as the
            // fraction falls from the low threshold to 0.
            finalMultiplier += (thresholds.lowThresholdMaxDamage + (thresholds.lowHealthThreshold - healthMultiplier) / thresholds.lowHealthThreshold * maxDiff) * (val * 0.01f);
        }

        damage *= finalMultiplier;
    }

    // linear function
    static void GoldToDamageCalcLinear(ref float damage, CombatEvent combatEvent, int val)
    {
        // Linear alternative to GoldToDamageCalc that uses the same val scaling and the same 1 to
        // 1.2 clamp.
        var currGold = Contexts.sharedInstance.gameState.gold.value.currValue;

        // For example, 500000 gold gives 1 + 0.1 = 1.1.
        float amountIncreased = 1 + (currGold * 0.0000002f);

        amountIncreased *= val;

        amountIncreased = Mathf.Clamp(amountIncreased, 1f, 1.2f);

        damage *= amountIncreased;
    }

    //
    // Critical Calc
    //
    static void CritCalc(ref float damage, CombatEvent combatEvent, int val)
    {
        // if val is greater than a random num out of 100 then apply crit
        if(Random.Range(0, 101) < val)
        {
            // The crit multiplier is kept as a percentage until the conversion below. If the base
            // plus any modifier sums to 150, damage is multiplied by 1.5.
            float critDMGPercentage = Constants.BASE_CRIT_DAMAGE_PERCENTAGE;

            // check if theres any crit damage modifiers in the source
            if(combatEvent.combatEventInfo.eventSource?.modifiers?.GetModifierValue(AbilityParameterType.PERCENTAGE_CRIT_DAMAGE) is not null)
            {
                // The null-conditional check above is null when the source or its modifiers are
                // missing. In that case the base percentage is used alone.
                critDMGPercentage += combatEvent.combatEventInfo.eventSource.modifiers.GetModifierValue(AbilityParameterType.PERCENTAGE_CRIT_DAMAGE);
            }

            critDMGPercentage *= 0.01f; // converting percentage to 0 to 1 range
            // Unity's integer Random.Range excludes its upper bound, so the roll is 0 to 100. Val
            // 0 never crits, val 100 crits 100 times in 101, and val above 100 always crits.
            damage *= critDMGPercentage;
            // The critical flag is written to combatEventInfo.attackInfo, not to
            // attackEventInfo.attackInfo, which the other calcs read.
            combatEvent.combatEventInfo.attackInfo.eventFlags |= CombatEventFlags.CRITICAL_HIT;
        }
    }
    /// <summary>
    /// Calling this empty method runs the static constructor if it has not yet run, so both
    /// dictionaries are filled at the point the caller chooses.
    /// </summary>
    public static void InitStaticFields() { }
    
    /// <summary>
    /// Shared signature for every calc here. Damage is passed by ref, so calcs run in sequence on
    /// one value each see the previous result.
    /// </summary>
    public delegate void DamageDelegate(ref float damage, CombatEvent combatEvent, int paramVal);
}

/*
 * Static combat helpers for game entities. They pick where shots come from, dispel timed buffs,
 * trigger passive equipment and ship abilities, add resources, aim lobbed projectiles, rebuild
 * player and ship stats from config curves plus gear, and compute damage. Passive activation
 * reuses the shared tmpPlayables list and a pooled AttackEventInfo that is fetched only when some
 * ability fires and is returned before the call ends. Every damage formula starts from the sum of
 * the strength, magic and defence multipliers times a flat multiplier.
 */
using System.Collections.Generic;
using Gardaro;
using UnityEngine;

public static class CombatHelper
{
    public static Collider[] tmpColliders = new Collider[16];
    public static LevelableEquipmentAbilityData[] tmpEquipAbilityData = new LevelableEquipmentAbilityData[8];
    /// <summary>
    /// Shared scratch list for the passive activation methods. It is cleared at the start of each
    /// of them, so its contents last only until the next such call.
    /// </summary>
    public static List<IPlayableEffect> tmpPlayables = new List<IPlayableEffect>(8);
    #region Character Combat Functions
    public static Vector3 GetFiringPoint(GameEntity entity)
    {
        FiringPoint firingPoint;
        // Without a firing point, or without its main transform, the entity's own position
        // flattened to y = 0 is used.
        if (!entity.hasFiringPoint
            || entity.firingPoint.value.main == null)
        {
            var pos = entity.transform.value.position;
            pos.y = 0;
            return pos;
        }
        
        firingPoint = entity.firingPoint.value;

        // Fall back if for whatever reason the back firing is not setup.
        if (firingPoint.back == null || !entity.hasFacing)
        {
            return firingPoint.main.position;
        }

        // Check who is the attacker + Facing direction
        // Precondition: the character character is facing back.
        // Hence: if they were attacked from back, i.e. ally, return back firing point
        //        if they were attacked from front, i.e. enemy, return main

        if (!entity.facing.wasFacingBack)
        {
            return firingPoint.main.position;
        }

        return firingPoint.back.position;
    }

    /// <summary>
    /// Dispels by setting every timed buff's duration to 0 rather than removing it, so the list is
    /// not changed while it is being enumerated.
    /// </summary>
    public static void DispelAllBuffsAndDebuffs(GameEntity entity)
    {
        if (!entity.hasTimedBuff)
        {
            return;
        }

        foreach (var condBuffConfig in entity.timedBuff.list)
        {
            condBuffConfig.duration = 0;
        }
    }

    public static void DispelBuffsWithConditions(GameEntity entity, DispelConditions conditions)
    {
        if (!entity.hasTimedBuff)
        {
            return;
        }

        foreach (var condBuffConfig in entity.timedBuff.list)
        {
            // A buff is dispelled as soon as it shares any flag with conditions. For example,
            // flags A|B checked against B dispel it, while checked against C it stays.
            if ((condBuffConfig.dispelConditions & conditions) != 0)
            {
                condBuffConfig.duration = 0;
            }
        }
    }

    public static void ActivateShipPassiveEquipmentEffects(GameEntity e, ShipAbility.ShipActivationCondition activationCondition)
    {
        if (!e.hasShipBlueprintEffects)
        {
            return;
        }

        // Only create this effect n object if at least one equip is activated
        tmpPlayables.Clear();
        AttackEventInfo effectRegistererAttackInfo = null;

        foreach (var shipAbility in e.shipBlueprintEffects.value.abilities)
        {
            // An ability must include the requested condition flag. The probability roll happens
            // only after that check passes, so abilities with other conditions never consume a
            // roll.
            if (!shipAbility.ability.shipActivationCondition.HasFlag(activationCondition) 
                || !shipAbility.ability.RollActivationProbability())
            {
                continue;
            }

            // The pooled info is fetched when the first ability fires, so a call in which nothing
            // fires takes nothing from the pool.
            if (effectRegistererAttackInfo == null)
            {
                effectRegistererAttackInfo = GenericPoolHandler.Instance.GetObjFromPool<AttackEventInfo>();
                effectRegistererAttackInfo.Init(e);
            }

            foreach (var effect in shipAbility.ability.effects)
            {
                // Playable effects are held back and played after the loop, once every other
                // effect of every firing ability has been registered on the info.
                if (effect is IPlayableEffect playableEffect)
                {
                    tmpPlayables.Add(playableEffect);
                    continue;
                }
                effectRegistererAttackInfo.effects.RegisterEffect(effect);
            }
        }

        if (effectRegistererAttackInfo != null)
        {
            foreach (var playable in tmpPlayables)
            {
                playable.Play(effectRegistererAttackInfo);
            }
            
            // The info goes back to the pool once the playables have run, so nothing may keep a
            // reference to it past this call.
            GenericPoolHandler.Instance.ReturnObjToPool(effectRegistererAttackInfo);
        }
    }

    public static void ActivatePassiveEquipmentEffects(GameEntity e, Ability.ActivationCondition activationCondition, AttackEventInfo attackInfoToRegisterEffects = null)
    {
        if (!e.hasEquipmentEffects)
        {
            return;
        }

        // Only create this effect n object if at least one equip is activated
        tmpPlayables.Clear();
        AttackEventInfo effectRegistererAttackInfo = null;

        foreach (var equipmentAbility in e.equipmentEffects.value.abilities)
        {
            // Uses the same filtering, lazy pooling and deferred playables as the ship version,
            // but driven by equipment abilities and their ActivationCondition.
            if (!equipmentAbility.ability.activationCondition.HasFlag(activationCondition)
                || !equipmentAbility.ability.RollActivationProbability())
            {
                continue;
            }

            if (effectRegistererAttackInfo == null)
            {
                effectRegistererAttackInfo = GenericPoolHandler.Instance.GetObjFromPool<AttackEventInfo>();
                effectRegistererAttackInfo.Init(e);

                if (attackInfoToRegisterEffects != null)
                {
                    effectRegistererAttackInfo.Init(attackInfoToRegisterEffects, false);
                }
            }

            foreach (var effect in equipmentAbility.ability.effects)
            {
                if (effect is IPlayableEffect playableEffect)
                {
                    tmpPlayables.Add(playableEffect);
                    continue;
                }

                // Non-playable effects are registered and also queued for forwarding, both on the
                // pooled info and on the caller's attack info if one was passed. The caller
                // therefore keeps them after the pooled info is returned.
                effectRegistererAttackInfo.effects.RegisterEffect(effect);
                effectRegistererAttackInfo.effectsToForward.Add(effect);
                if (attackInfoToRegisterEffects != null) attackInfoToRegisterEffects.effectsToForward.Add(effect);
            }
        }

        if (effectRegistererAttackInfo != null)
        {
            foreach (var playable in tmpPlayables)
            {
                playable.Play(effectRegistererAttackInfo);
            }
            
            GenericPoolHandler.Instance.ReturnObjToPool(effectRegistererAttackInfo);
        }
    }

    public static void GainShipSpecialAmmoOnUnit(GameEntity e, int gainAmount)
    {
        // Adds the amount as it is, with no bound; a negative amount subtracts.
        e.gunAmmo.value.currValue += gainAmount;
    }

    public static void GainManaOnUnit(GameEntity e, int manaAmount)
    {
        if (!e.hasMana)
        {
            return;
        }

        // No bound is applied to mana here. The mana bar, if present, is tinted to match the new
        // value.
        e.mana.value.currValue += manaAmount;

        if (e.hasManaBar)
        {
            e.manaBar.value.TintCrystalsAtManaVal(e.mana.value.currValue, 0.3f, AddressableSingletonScriptableObject<GameConfig>.Instance.development.manaCrystalFillingColor);
        }
    }

    /// <summary>
    /// 抛射物单射角度
    /// </summary>
    public static float GetInitialLobbingAngle(Vector3 startingPos, float speed, Vector3 targetPos, float gravity,
        float highAngleLimit = 75, float lowAngleLimit = 0)
    {
        // Only the magnitude of gravity is used, so either sign convention gives the same angle.
        gravity = Mathf.Abs(gravity);

        float luckyAngle;

        // Fallback angle for a target that cannot be reached. It is 45 degrees, the longest range
        // on flat ground, if 45 lies strictly between the limits; otherwise it is whichever limit
        // is closer to 45.
        if (highAngleLimit > 45 && lowAngleLimit < 45)
        {
            luckyAngle = 45;
        }
        else if (Mathf.Abs(highAngleLimit - 45) < Mathf.Abs(lowAngleLimit - 45))
        {
            luckyAngle = highAngleLimit;
        }
        else
        {
            luckyAngle = lowAngleLimit;
        }

        // From here on angles are radians. The two limits stay in degrees and are converted at
        // each comparison, and the returned angle is in radians.
        luckyAngle *= Mathf.Deg2Rad;

        Vector3 dirHorVert = targetPos - startingPos;
        Vector3 dirHor = new Vector3(dirHorVert.x, 0f, dirHorVert.z);
        float horDist = dirHor.magnitude;
        float vertDist = dirHorVert.y;

        float speedSq = speed * speed;
        float speedQuad = speedSq * speedSq;

        // This is the discriminant of the launch-angle formula tan θ = (v² ± √(v⁴ − g(g x² + 2 y
        // v²))) / (g x), with x the horizontal and y the vertical distance. A negative value means
        // the speed cannot reach the target.
        float gravMul = gravity * horDist * horDist + 2f * vertDist * speedSq;
        float rootCalcVal = speedQuad - gravity * gravMul;

        if (rootCalcVal < 0)
        {
            return luckyAngle;
        }

        rootCalcVal = Mathf.Sqrt(rootCalcVal);

        // Atan2 of numerator and denominator gives θ directly. For example, with speed 10, gravity
        // 10 and a target 10 units away at equal height, v⁴ = 10000 and g·g x² = 10000, so the
        // root is 0. Both arcs are then atan2(100, 100) = 45°, which lies inside the default
        // limits, so π/4 is returned.
        float highAngleOutcome = Mathf.Atan2(speedSq + rootCalcVal, gravity * horDist);
        float lowAngleOutcome = Mathf.Atan2(speedSq - rootCalcVal, gravity * horDist);

        // The high arc is preferred when it lies strictly inside the limits, then the low arc; if
        // neither fits, the low limit is returned.
        if (highAngleOutcome < (highAngleLimit * Mathf.Deg2Rad) && highAngleOutcome > (lowAngleLimit * Mathf.Deg2Rad))
        {
            luckyAngle = highAngleOutcome;
        }
        else if (lowAngleOutcome > (lowAngleLimit * Mathf.Deg2Rad) && lowAngleOutcome < (highAngleLimit * Mathf.Deg2Rad))
        {
            luckyAngle = lowAngleOutcome;
        }
        else
        {
            luckyAngle = lowAngleLimit * Mathf.Deg2Rad;
        }

        return luckyAngle;
    }

    public static void UpdatePlayerCombatAgentStats(GameEntity player)
    {
        // Uses the current level from the shared game state.
        UpdatePlayerCombatAgentStats(player, Contexts.sharedInstance.gameState.level.value);   
    }
    public static void UpdatePlayerCombatAgentStats(GameEntity player, int level)
    {
        var combatAgent = player.combatAgent.value;
        var playerHealth = AddressableSingletonScriptableObject<GameConfig>.Instance.player.health;
        var health = playerHealth.GetStatValue(level);
        var str = AddressableSingletonScriptableObject<GameConfig>.Instance.player.strength.GetStatValue(level);
        var mag = AddressableSingletonScriptableObject<GameConfig>.Instance.player.magic.GetStatValue(level);
        var def = AddressableSingletonScriptableObject<GameConfig>.Instance.player.def.GetStatValue(level);

        if (player.hasEquippedItems)
        {
            var equipments = player.equippedItems.value.GetEquipmentList();
            var trinkets = player.equippedItems.value.GetTrinketList();
            // All equipment bonuses are added before the trinkets, so the health floor applies
            // only once trinkets are counted.
            foreach (var _e in equipments)
            {
                health += _e.health;
                str += _e.attack;
                mag += _e.magic;
                def += _e.defence;
            }
            foreach (var _e in trinkets)
            {
                // Clamp with health as its own maximum acts as max(health, 1): after each trinket
                // a total of -3 becomes 1, while 50 stays 50.
                health += _e.health;
                // only trinkets care for min health values
                health = Mathf.Clamp(health, 1, health);
                str += _e.attack;
                mag += _e.magic;
                def += _e.defence;
            }
        }
        // Each total is scaled by its percentage multiplier and rounded up; for example, health 95
        // with a 1.1 multiplier gives 104.5, stored as 105. Only max health and base stats change;
        // current health is left as it is.
        combatAgent.health.maxValue = Mathf.CeilToInt(health * player.advancedStatModifiers.value.GetStatAsMultiplier(AdvancedStatType.MAXHEALTH_PERCENTAGE_ADJUSTMENT));
        combatAgent.stats.strStat.baseValue = Mathf.CeilToInt(str * player.advancedStatModifiers.value.GetStatAsMultiplier(AdvancedStatType.STR_PERCENTAGE_ADJUSTMENT));
        combatAgent.stats.magicStat.baseValue = Mathf.CeilToInt(mag * player.advancedStatModifiers.value.GetStatAsMultiplier(AdvancedStatType.MAGIC_PERCENTAGE_ADJUSTMENT));
        combatAgent.stats.defStat.baseValue = Mathf.CeilToInt(def * player.advancedStatModifiers.value.GetStatAsMultiplier(AdvancedStatType.DEF_PERCENTAGE_ADJUSTMENT));
    }
    #endregion

    public static void UpdateShipCombatAgentStats(GameEntity ship, int level)
    {
        var combatAgent = ship.combatAgent.value;
        var shipHealth = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipHealth;
        var health = shipHealth.GetStatValue(level);
        var str = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipStrength.GetStatValue(level);

        // Ship gear comes from the game-wide equipped blueprints, not from the ship entity, and
        // its health and attack are truncated to int before being added.
        if (Contexts.sharedInstance.game.hasEquippedShipBlueprints)
        {
            foreach (var equipment in Contexts.sharedInstance.game.equippedShipBlueprints.value.GetCollection())
            {
                health += (int)equipment.itemData.health;
                str += (int)equipment.itemData.attack;
            }
        }
        var maxHealthMul = 1f;
        var strMul = 1f;
        // Without stat modifiers both multipliers stay 1, so the totals are only rounded up.
        if (ship.hasAdvancedStatModifiers)
        {
            maxHealthMul = ship.advancedStatModifiers.value.GetStatAsMultiplier(AdvancedStatType.MAXHEALTH_PERCENTAGE_ADJUSTMENT);
            strMul = ship.advancedStatModifiers.value.GetStatAsMultiplier(AdvancedStatType.STR_PERCENTAGE_ADJUSTMENT);
        }

        combatAgent.health.maxValue = Mathf.CeilToInt(health * maxHealthMul);
        combatAgent.stats.strStat.baseValue = Mathf.CeilToInt(str * strMul);
        // Unlike the player version, this refills the ship's current health to the new maximum.
        combatAgent.health.currValue = combatAgent.health.maxValue;
    }

    /// Recommended that the global value x 1.1 is roughly the number you need for one attack to OHKO a boss
    public static float ApplyDamageFormula(CombatEventType combatEventType, IDamageMultiplier dmgMultiplier, float flatMultiplier, CombatAgent.CombatStats targetStats)
    {
        var damageConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.combatDamageConfig;
        // Only ATTACK events go through defence. Every other event type, such as HEAL, uses the
        // healing formula, which ignores the target's stats and the global multiplier.
        if (combatEventType == CombatEventType.ATTACK)
        {
            return DamageFormulaHybrid(dmgMultiplier, flatMultiplier, targetStats, damageConfig.multiplicativeParam, damageConfig.subtractiveParam);
        }

        return DamageFormulaHealing(dmgMultiplier, flatMultiplier, targetStats, damageConfig.multiplicativeParam, damageConfig.subtractiveParam);
    }

    /// Recommended that the global value x 1.1 is roughly the number you need for one attack to OHKO a boss
    public static float ApplyGlobalMultiplier(float damage)
    {
        return damage * AddressableSingletonScriptableObject<GameConfig>.Instance.combatDamageConfig.globalDamageMultiplier;
    }

    public static float DamageFormulaSubtractive(IDamageMultiplier dmgMultiplier, float flatMultiplier, CombatAgent.CombatStats targetStats, float subtractiveDefMultiplier)
    {
        var attackDmg = (dmgMultiplier.GetStrMultiplier() + dmgMultiplier.GetMagicMultiplier() + dmgMultiplier.GetDefMultiplier()) * flatMultiplier;
        // For example, multipliers summing to 100, flat 1, defence 20 and subtractiveDefMultiplier
        // 2 give 100 − 40 = 60 before the global multiplier. The result is not clamped, so high
        // defence yields a negative value.
        return ApplyGlobalMultiplier(attackDmg - (int)targetStats.defStat * subtractiveDefMultiplier);
    }

    /// The more powerful the attackDmg, the more the target's def will reduce its effectiveness
    /// a constant for calibration: constDefMultiplier. E.g. of 100 assumes a 50% reduction at 100 def stat
    public static float DamageFormulaMultiplicative(IDamageMultiplier dmgMultiplier, float flatMultiplier, CombatAgent.CombatStats targetStats, float constDefMultiplier)
    {
        var attackDmg = (dmgMultiplier.GetStrMultiplier() + dmgMultiplier.GetMagicMultiplier() + dmgMultiplier.GetDefMultiplier()) * flatMultiplier;
        // The division is float division because the constant is a float. For example, constant
        // 1000 and defence 250 give 0.8, so an attack of 200 becomes 160.
        var reverseMultiplier = constDefMultiplier / (constDefMultiplier + (int)targetStats.defStat);
        return ApplyGlobalMultiplier(attackDmg * reverseMultiplier);
    }

    /// Usually, multiplicativeParam in the thousands, subtractiveParam in the dozens.
    ///
    /// Usually these game types have a node transition from multiplicative to subtractive formula at the "break point" of target stats
    /// we do not have this case here, as our attack damage system is robust enough, and we serve dozens of classes, rather than a few (thus no break point).
    ///
    /// Reason - it's usually for boss monsters - make use of multiplicative formula for player, the dps stat is improved linearly with player leveling(+equipment)
    /// At the same time make use of subtractive formula for enemies, so they don't need increase hitpoint so much with player leveling(+equipment)
    /// Tldr, use subtractive so enemies don't scale too much
    ///
    /// For special encounters, just adjust subtractive params so any huge bonus in dmgMultiplier is voided
    public static float DamageFormulaHybrid(IDamageMultiplier dmgMultiplier, float flatMultiplier, CombatAgent.CombatStats targetStats, float multiplicativeParam, float subtractiveParam)
    {
        var attackDmg = (dmgMultiplier.GetStrMultiplier() + dmgMultiplier.GetMagicMultiplier() + dmgMultiplier.GetDefMultiplier()) * flatMultiplier;

        var multiplicativeMultiplier = multiplicativeParam / (multiplicativeParam + (int)targetStats.defStat);
        var multiplicativeDmg = attackDmg * multiplicativeMultiplier;

        var subtractiveDmg = attackDmg - (int)targetStats.defStat * subtractiveParam;

        // Continuing the example above with subtractiveParam 0.2: the multiplicative result is 160
        // and the subtractive result is 200 − 50 = 150, so the smaller value, 150, is used.
        return ApplyGlobalMultiplier(Mathf.Min(multiplicativeDmg, subtractiveDmg));
    }

    /// Usually, multiplicativeParam in the thousands, subtractiveParam in the dozens. they are not used for healing.
    public static float DamageFormulaHealing(IDamageMultiplier dmgMultiplier, float flatMultiplier, CombatAgent.CombatStats targetStats, float multiplicativeParam, float subtractiveParam)
    {
        // Healing is the plain weighted sum times the flat multiplier; the target stats, both
        // params and the global multiplier are not used.
        return (dmgMultiplier.GetStrMultiplier() + dmgMultiplier.GetMagicMultiplier() + dmgMultiplier.GetDefMultiplier()) * flatMultiplier;
    }

    public static float DamageFormulaHybridPow(IDamageMultiplier dmgMultiplier, float flatMultiplier, CombatAgent.CombatStats targetStats, float multiplicativeParam, float subtractiveParam, float attackerPow)
    {
        var attackDmg = (dmgMultiplier.GetStrMultiplier() + dmgMultiplier.GetMagicMultiplier() + dmgMultiplier.GetDefMultiplier()) * flatMultiplier;

        var powerRelativeMultiplier = multiplicativeParam / (multiplicativeParam + (int)targetStats.defStat);
        // The attack is raised to attackerPow before the defence ratio is applied, and then
        // defence times subtractiveParam is subtracted instead of taking a minimum. For example,
        // attack 10, power 2, ratio 0.8 and subtraction 30 give 80 − 30 = 50.
        var powerRelativeDmg = Mathf.Pow(attackDmg, attackerPow) * powerRelativeMultiplier;

        return ApplyGlobalMultiplier(powerRelativeDmg - (int)targetStats.defStat * subtractiveParam);
    }
    
    
    public static CombatEntity CombatSelfHeal(this GameEntity entity, int healAmount)
    {
        // An entity without a combat agent gets null back, and nothing is taken from the pool.
        if (!entity.hasCombatAgent)
        {
            return null;
        }

        var attackInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<AttackEventInfo>();
        attackInfo.Init(entity);

        // No attack multipliers b/c this should be fixed value
        attackInfo.attackInfo.eventType = CombatEventType.HEAL;
        attackInfo.attackInfo.eventFlags |= CombatEventFlags.IS_WEAK_HIT | CombatEventFlags.NO_FLINCH | CombatEventFlags.IS_FIXED_VALUE;

        // The entity is both the source, through Init, and the target. The heal amount is attached
        // to the resulting combat entity as a fixed value.
        var combatEntity = Contexts.sharedInstance.combat.CreateAttackEventWithTarget(attackInfo, entity);
        combatEntity.AddFixedEventValue(healAmount);
        return combatEntity;
    }
    
    public static CombatEntity CombatSelfHeal(GameEntity entity, AttackStat attackStat)
    {
        if (!entity.hasCombatAgent)
        {
            return null;
        }

        var attackInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<AttackEventInfo>();
        attackInfo.Init(entity);

        // Unlike the fixed-amount overload, this attaches a pooled multiplier built from
        // attackStat and adds only IS_WEAK_HIT, with no fixed value set on the result.
        var multi = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<DamageMultiplier>();
        multi.Init(attackStat);
        attackInfo.attackInfo.multipliers.Add(multi);
        attackInfo.attackInfo.eventType = CombatEventType.HEAL;
        attackInfo.attackInfo.eventFlags |= CombatEventFlags.IS_WEAK_HIT;

        return Contexts.sharedInstance.combat.CreateAttackEventWithTarget(attackInfo, entity);
    }

    public static void InitStaticFields()
    {
    }
}

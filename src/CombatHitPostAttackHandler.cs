/*
 * Runs the follow-up effects of each combat log that has a target and a source. A successful
 * attack does the following: it clears the target's spell proxies marked to clear on receiving an
 * attack, grants the source lifesteal, and gives health back to undamageable units. It also adds
 * to the player's damage-dealt achievement total and fires ON_RECEIVING_HIT equipment effects.
 * When the target's health is at or below zero, ON_DEFEATING_ENEMY fires for the source only once
 * per target, guarded by the death-processed flag. A heal event instead fires ON_RECEIVING_HEAL on
 * the target.
 */
using Entitas;
using UnityEngine;

public class CombatHitPostAttackHandler : IExecuteSystem
{
    private CombatContext context;
    private IGroup<CombatEntity> entities;

    public CombatHitPostAttackHandler(Contexts contexts)
    {
        context = contexts.combat;
        entities = context.GetGroup(
            CombatMatcher.AllOf
            (
                CombatMatcher.CombatLog,
                CombatMatcher.Target,
                CombatMatcher.Source
            ));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var combatLog = e.combatLog.value;
            var target = e.target.value;
            var source = e.source.value;

            if (combatLog.IsSuccessfulAttack())
            {
                ClearTargetTrackedSpells(target);
                ApplyLifesteal(combatLog, source);

                if (target.isUndamageableUnit)
                {
                    // This runs before the zero-health check below, so that check sees the health
                    // after the event value is added back.
                    target.combatAgent.value.health.currValue += combatLog.combatEventInfo.eventVal;
                }
                
                DamageDealtAchievementHandler(combatLog, source, target);
                CombatHelper.ActivatePassiveEquipmentEffects(target, Ability.ActivationCondition.ON_RECEIVING_HIT);

                // isDeathEventProcessed stays set after the first time. A target hit again while
                // at zero or below therefore does not fire ON_DEFEATING_ENEMY a second time.
                if (target.combatAgent.value.health.currValue <= 0 && !target.isDeathEventProcessed)
                {
                    CombatHelper.ActivatePassiveEquipmentEffects(source, Ability.ActivationCondition.ON_DEFEATING_ENEMY);
                    target.isDeathEventProcessed = true;
                }
            }
            else if (combatLog.attackEventInfo.attackInfo.eventType == CombatEventType.HEAL)
            {
                CombatHelper.ActivatePassiveEquipmentEffects(target, Ability.ActivationCondition.ON_RECEIVING_HEAL);
            }
        }
    }

    private void ClearTargetTrackedSpells(GameEntity target)
    {
        if (target.hasSpellTracker)
        {
            foreach (var pair in target.spellTracker.value)
            {
                if (pair.Key.clearOnReceivingAttack)
                    pair.Key.ClearSpawnedSpellProxies(target);
            }
        }
    }

    /// <summary>
    /// Reads the percentage from the event source's LIFESTEAL_PERCENTAGE_OF_DAMAGE modifier. It
    /// returns early when there is no event source, because the lookup reads from it.
    /// </summary>
    public static void ApplyLifesteal(CombatLog log, GameEntity source)
    {
        if (log.combatEventInfo.eventSource == null)
        {
            return;
        }
        int lifestealPercentage = log.combatEventInfo.eventSource.advancedStats.GetModifier(AdvancedStatType.LIFESTEAL_PERCENTAGE_OF_DAMAGE);
        ApplyLifesteal(log, source, lifestealPercentage);
    }

    /// <summary>
    /// Heals the source by a percentage of the event value and marks the log, so a second call for
    /// the same event returns early.
    /// </summary>
    public static void ApplyLifesteal(CombatLog log, GameEntity source, int lifestealPercentage)
    {
        if (source == null || !source.hasCombatAgent)
        {
            return;
        }
        if (log.combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.ATTACK_NO_LIFESTEAL))
        {
            return;
        }
        if (log.combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.LIFESTEAL_ALREADY_PROCESSED))
        {
            return;
        }
        if (log.combatEventInfo.eventSource == null)
        {
            return;
        }
        if (lifestealPercentage > 0)
        {
            // Example: 15 percent of 34 damage is 0.15 × 34 = 5.1, which CeilToInt rounds up to 6
            // health. Any positive percentage on positive damage heals at least 1.
            float lifestealMultiplier = lifestealPercentage * 0.01f;
            var combatLog = CombatHelper.CombatSelfHeal(source, Mathf.CeilToInt(lifestealMultiplier * log.combatEventInfo.eventVal));
            if (combatLog != null)
            {
                // The self-heal log is flagged so it shows no hit tint and no hit VFX.
                combatLog.attackEventInfo.value.attackInfo.eventFlags |= CombatEventFlags.NO_TINT_ON_HIT | CombatEventFlags.NO_HIT_VFX;
            }
            // The flag is set only when the percentage is positive, so a zero percentage leaves it
            // clear for a later call.
            log.combatEventInfo.attackInfo.eventFlags |= CombatEventFlags.LIFESTEAL_ALREADY_PROCESSED;
        }
    }
    private void DamageDealtAchievementHandler(CombatLog log, GameEntity source, GameEntity target)
    {
        if (target.isUndamageableUnit)
        {
            return;
        }
        // Only damage from player-aligned sources counts toward DEAL_DAMAGE_TOTAL, and damage to
        // undamageable units was excluded above.
        if (source.IsPlayerAligned())
        {
            SaveGameManager.Instance.currSaveSlot.achievementTracker[AchievementCondition.DEAL_DAMAGE_TOTAL] += log.combatEventInfo.eventVal;
        }
    }
}

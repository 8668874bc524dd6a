/*
 * Extension helpers that build short-lived combat-context entities for attacks, combat resolution,
 * knockback, collisions, destructible hits and mana notices, plus read-only predicates over game
 * entities, combat logs, attack info and elemental types. Each Create method makes a fresh entity
 * and attaches the components a later system reads. CreateCombatEvent takes a CombatEvent from the
 * shared GenericPoolHandler and fills it from the given attack data. The predicates only test
 * flags and change nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using Rewired;

public static class CombatContextExtensions
{
    /// <summary>
    /// Marks the entity as an attack and attaches the info; unlike the two variants below, it adds
    /// no target and sets no hit count.
    /// </summary>
    public static CombatEntity CreateAttackEvent(this CombatContext context, AttackEventInfo attackEvent)
    {
        var attackEventEntity = context.CreateEntity();
        attackEventEntity.isAttack = true;
        attackEventEntity.AddAttackEventInfo(attackEvent);

        return attackEventEntity;
    }

    public static CombatEntity CreateAttackEventWithTarget(this CombatContext context, AttackEventInfo attackEvent, GameEntity target)
    {
        var attackEventEntity = context.CreateEntity();
        attackEventEntity.isAttack = true;
        attackEventEntity.AddAttackEventInfo(attackEvent);
        attackEventEntity.AddTarget(target);
        // The hit count is written on the info object after it has been attached; for this
        // single-target variant it is always one.
        attackEvent.targetsHit = 1;

        return attackEventEntity;
    }

    public static CombatEntity CreateAttackEventWithTargetList(this CombatContext context, AttackEventInfo attackEvent, GameEntity[] targets)
    {
        var attackEventEntity = context.CreateEntity();
        attackEventEntity.isAttack = true;
        attackEventEntity.AddAttackEventInfo(attackEvent);
        // The array is copied into a new List, so later changes to the caller's array do not reach
        // the component.
        attackEventEntity.AddTargetList(new List<GameEntity>(targets));
        // The hit count equals the array length: three targets give 3, and an empty array gives 0
        // with an empty list.
        attackEvent.targetsHit = targets.Length;

        return attackEventEntity;
    }

    /// <summary>
    /// Spawns the buff at world origin through a temporary pooled AttackEventInfo aimed at the
    /// target; no entity is created here.
    /// </summary>
    public static void CreateBuff(this CombatContext context, GameEntity target, BuffConfig buffConfig)
    {
        var attackEventInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<AttackEventInfo>();
        attackEventInfo.Init(target);

        buffConfig.Spawn(Vector3.zero, attackEventInfo);

        // The info goes back to the pool as soon as Spawn returns, so it serves only for the
        // duration of that call.
        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool<AttackEventInfo>(attackEventInfo);
    }

    /// <summary>
    /// A destroyed source, or one without a CombatAgent, leaves the source agent null, which Invoke
    /// tolerates; the target must have a CombatAgent because its value is read without a check.
    /// </summary>
    public static CombatEntity CreateCombatEvent(this CombatContext context, GameEntity source, GameEntity target, AttackEventInfo attackEventInfo)
    {
        var combatEvent = context.CreateEntity();

        CombatAgent sourceAgent = null;
        if (!source.isDestroyed && source.hasCombatAgent)
        {
            sourceAgent = source.combatAgent.value;
        }

        var combatInteraction = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<CombatEvent>();
        combatInteraction.Init(sourceAgent, target.combatAgent.value);
        // The event's attackEventInfo and its combatEventInfo.attackInfo are both filled from the
        // same input, so the two start alike; Invoke and CalculateOutput each read from both.
        combatInteraction.attackEventInfo.Init(attackEventInfo, true);
        combatInteraction.combatEventInfo.attackInfo.Init(attackEventInfo.attackInfo);
        combatEvent.AddCombatEvent(combatInteraction);
        // The source entity is attached even when its agent was left null above.
        combatEvent.AddSource(source);
        combatEvent.AddTarget(target);
        return combatEvent;
    }

    public static CombatEntity CreateKnockbackEvent(this CombatContext context, GameEntity target, Vector3 direction, KnockbackConfig knockbackConfig)
    {
        var knockbackEvent = context.CreateEntity();
        knockbackEvent.AddKnockback(knockbackConfig.distance, knockbackConfig.duration, knockbackConfig.ease);
        knockbackEvent.AddTarget(target);
        // The direction is stored normalised; a zero vector stays zero under Unity's
        // normalisation.
        knockbackEvent.AddDirection(direction.normalized);

        return knockbackEvent;
    }

    public static CombatEntity CreateCollisionEvent(this CombatContext context, GameEntity source, GameEntity other)
    {
        var entity = context.CreateEntity();
        entity.AddCollision(source, other);
        return entity;
    }

    public static CombatEntity CreateDestructibleHitEvent(this CombatContext context, GameEntity source, GameEntity target, AttackEventInfo attackEventInfo)
    {
        var entity = context.CreateEntity();
        entity.isDestructibleHitEvent = true;
        entity.AddSource(source);
        entity.AddTarget(target);
        entity.AddAttackEventInfo(attackEventInfo);
        return entity;
    }

    public static CombatEntity CreateUpdatedManaEvent(this CombatContext context, GameEntity source, int prevMana, int newMana)
    {
        var entity = context.CreateEntity();
        
        // Records both the previous and the new mana values so that a reader can see the size of
        // the change.
        entity.AddUpdatedManaEvent(prevMana, newMana);
        entity.AddSource(source);
        
        return entity;
    }
    public static CombatEntity CreateNotEnoughManaEvent(this CombatContext context, GameEntity source, int manaRequirement)
    {
        var entity = context.CreateEntity();
        // Shortage is the requirement minus the current mana: 30 required with 12 held gives 18.
        // If current mana meets the requirement, the value is zero or negative.
        var shortage = manaRequirement - source.mana.value.currValue;
        entity.AddNotEnoughManaEvent(shortage);
        entity.AddSource(source);
        
        return entity;
    }

    /// <summary>
    /// True if any invincibility, i-frame or invulnerability marker is present, or if the animation
    /// flags forbid taking damage or getting hit.
    /// </summary>
    public static bool IsInvincible(this GameEntity e)
    {
        if (e.isInvincible || e.hasIFrame || e.isInvulnerable)
        {
            return true;
        }
            
        if (e.hasAnimationFlags)
        {
            // Either animation flag on its own is enough to count as invincible.
            if (e.animationFlags.value.HasFlag(AnimationFlags.CannotTakeDamage) || e.animationFlags.value.HasFlag(AnimationFlags.CannotGetHit))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Succeeds only for ATTACK events that did not hit a shield; heals and other event types
    /// always return false.
    /// </summary>
    public static bool IsSuccessfulAttack(this CombatLog combatLog)
    {
        if (combatLog.combatEventInfo.attackInfo.eventType != CombatEventType.ATTACK)
            return false;

        if (combatLog.combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.HIT_SHIELD))
        {
            return false;
        }
        
        return true;
    }

    public static bool IgnoresIFrames(this AttackInfo attackInfo)
    {
        // Trap damage and explicit bypass both count as ignoring i-frames.
        return attackInfo.eventFlags.HasFlag(CombatEventFlags.IS_TRAP_DAMAGE) || attackInfo.eventFlags.HasFlag(CombatEventFlags.ATTACK_BYPASSES_IFRAMES);
    }

    public static bool IsPhysical(this ElementalType elementalType)
    {
        // Compares by equality, so None counts as physical, but a value combining Physical with
        // another element returns false here.
        return elementalType == ElementalType.None || elementalType == ElementalType.Physical;
    }
}

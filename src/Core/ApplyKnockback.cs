/*
 * Turns each combat entity that has a target and knockback data into a horizontal position tween
 * on the target. Cleanup then flags the combat entity destroyed, so each knockback is handled in
 * one frame. NPCs are never moved. Other targets move only when their animation flags allow
 * knockback or when they are killed. Monsters with the no-knockback trait are skipped and other
 * monsters have their distance scaled, unless the event is a death knockback.
 */
using Entitas;
using Entitas.Unity;
using UnityEngine;

namespace Core
{
    /// <summary>
    /// Applies a knockback based on the target-direction pair and knockback parameters
    /// given by the combat event.
    /// </summary>
    public class ApplyKnockback : IExecuteSystem, ICleanupSystem
    {
        private CombatContext combatContext;
        private IGroup<CombatEntity> entities;

        public ApplyKnockback(Contexts contexts)
        {
            combatContext = contexts.combat;
            
            entities = combatContext.GetGroup(
                CombatMatcher.AllOf(
                    CombatMatcher.Target,
                    CombatMatcher.Knockback));
        }

        public void Execute()
        {
            foreach (CombatEntity e in entities)
            {
                var target = e.target.value;
                
                if (!target.isNPC)
                {
                    bool targetCanBeKnockbacked = false;
                    if (target.hasAnimationFlags)
                    {
                        // A killed target is knocked back even when its flags forbid it. A target
                        // without animation flags moves only when killed.
                        targetCanBeKnockbacked = !target.animationFlags.value.HasFlag(AnimationFlags.CannotGetKnockback) || target.isKilled; // Death Animation should always attempt to play
                    }
                    else
                    {
                        targetCanBeKnockbacked = target.isKilled;
                    }
                    
                    if (targetCanBeKnockbacked)
                    {
                        var distance = e.knockback.distance;
                        var duration = e.knockback.duration;
                        var ease = e.knockback.ease;

                        // Death knockbacks bypass both the trait check and the multiplier.
                        if (target.isMonster && !e.isDeathKnockback)
                        {
                            //if mob has noknockback on trait, skip
                            if (target.monsterTrait.traits.HasFlag(MonsterTraitsTypes.NOKNOCKBACK))
                            {
                                continue;
                            }

                            // Example: distance 2 with multiplier 1.5 gives a push of 3 units.
                            distance *= target.knockbackMultiplier.multiplier;
                        }
                        
                        var normalizedDirection = e.direction.value;
                        // The direction is flattened before normalising, so the push covers the
                        // full distance on the ground plane; (1, 1, 0) becomes (1, 0, 0).
                        normalizedDirection.y = 0;
                        normalizedDirection = normalizedDirection.normalized;
                        
                        var initialPosition = target.transform.value.position;
                        // Both ends of the tween have y set to 0.
                        initialPosition.y = 0;
                        var targetPosition = initialPosition + normalizedDirection * distance;

                        float hitstopDuration = 0.0f;
                        // Without a hit stop component, 0 is passed as the hit stop duration.
                        if(target.hasHitStop)
                        {
                            hitstopDuration = target.hitStop.value;
                        }

                        // Buffs set to dispel on knockback are removed before the tween starts.
                        CombatHelper.DispelBuffsWithConditions(target, DispelConditions.ON_KNOCKBACK);

                        // Replace swaps in a new position tween component whether or not the
                        // target already has one.
                        target.ReplacePositionTween(
                            initialPosition, 
                            targetPosition, 
                            duration, 
                            ease, 
                            0, 
                            hitstopDuration,
                            false,
                            null);
                    }
                }
            }
        }

        public void Cleanup()
        {
            foreach (CombatEntity e in entities)
            {
                // Every matched event is flagged, including those skipped for NPCs, forbidden
                // knockback or the monster trait.
                e.isDestroyed = true;
            }
        }
    }
}

/*
 * Resolves each pending attack event into per-target results. It first raises source flags, runs
 * on-cast effects when no explicit target was given, and runs pre-attack effects. It then either
 * runs a hitbox query or, for events without a hitbox, uses the hit count already on the event.
 * Any hit triggers post-attack effects and mana or ship-ammo gain. Each hit target becomes a
 * combat event if it is a combat agent, or a destructible hit event if it is destructible. The
 * event entity is then flagged destroyed, and Cleanup returns its AttackEventInfo to the pool.
 */
using UnityEngine;
using Entitas;
using Entitas.Unity;

namespace Core
{
    public class AttackEventProcessor : IExecuteSystem, ICleanupSystem
    {
        private CombatContext combatContext;
        private IGroup<CombatEntity> entities;
        /// <summary>
        /// Shared buffer reused by every event's hitbox query; its 16 slots bound how many
        /// colliders one query can write.
        /// </summary>
        private Collider[] results = new Collider[16];

        public AttackEventProcessor(Contexts contexts)
        {
            combatContext = contexts.combat;

            // Entities that carry a destructible hit event are left out of this group.
            entities = combatContext.GetGroup(
                CombatMatcher.AllOf(
                    CombatMatcher.Attack,
                    CombatMatcher.AttackEventInfo
                )
                .NoneOf(CombatMatcher.DestructibleHitEvent));
        }

        public void Execute()
        {
            foreach (CombatEntity e in entities)
            {
                var attackEventInfo = e.attackEventInfo.value;
                var hitboxConfig = attackEventInfo.hitbox;
                var sourceEntity = attackEventInfo.source;

                RaiseAttackFlags(attackEventInfo);

                // On-cast effects run only for events with neither a target list nor a single
                // target.
                if (!e.hasTargetList && !e.hasTarget)
                {
                    attackEventInfo.effects.ProcessOnCastEffects(attackEventInfo);
                }
                
                // Apply damage bonus/reduction
                attackEventInfo.effects.ProcessPreAttackEffects(combatContext, attackEventInfo);

                var hits = 0;

                if (hitboxConfig.hitboxType != HitboxType.NONE)
                {
                    var srcDir = Vector3.zero;

                    // A source without facing queries with a zero direction.
                    if (sourceEntity.hasFacing)
                        srcDir = sourceEntity.facing.value;

                    // The query is centred on the entity that GetSourceOrProxy returns, while
                    // facing and model-size stats are read from the source.
                    var entity = attackEventInfo.GetSourceOrProxy();

                    var modelMultiplier = 1f;

                    // The model-size multiplier starts at 1, and a source without stat modifiers
                    // keeps 1.
                    if (sourceEntity.hasAdvancedStatModifiers)
                        modelMultiplier *= sourceEntity.advancedStatModifiers.value.GetStatAsMultiplier(AdvancedStatType.MODEL_SIZE_PERCENTAGE_ADJUSTMENT);

                    hits = ProjectStar.HitboxConfig.PerformHitboxQuery(hitboxConfig, entity.transform.value.position, srcDir, results, (int) attackEventInfo.attackLayerMask, QueryTriggerInteraction.Collide, modelMultiplier);
                    
                    // The query count is written back to the shared event info.
                    attackEventInfo.targetsHit = hits;
                }
                else
                {
                    // Without a hitbox, the count already stored on the event info is used as the
                    // hit count.
                    hits = attackEventInfo.targetsHit;
                }
                
                // Post-attack effects and resource gain happen once per event, not once per
                // target.
                if (hits > 0)
                {
                    attackEventInfo.effects.ProcessPostAttackEffects(combatContext, attackEventInfo);

                    if (sourceEntity.hasMana && attackEventInfo.attackInfo.manaGainOnHit > 0)
                    {
                        // Attacks flagged as duplicated grant no mana.
                        if (!attackEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.DUPLICATED_ATTACK))
                        {
                            var mana = attackEventInfo.attackInfo.manaGainOnHit;
                            if (sourceEntity.hasAdvancedStatModifiers)
                            {
                                mana += sourceEntity.advancedStatModifiers.value.GetModifier(AdvancedStatType.MANAGAIN_ON_ATTACK_FLAT_ADJUSTMENT);
                                // The flat bonus is added before the percentage multiplier, and
                                // the result is rounded up. Example: base 5, flat +1 and
                                // multiplier 1.1 give ceil(6.6) = 7.
                                mana = Mathf.CeilToInt(mana * sourceEntity.advancedStatModifiers.value.GetStatAsMultiplier(AdvancedStatType.MANAGAIN_ON_ATTACK_PERCENTAGE_ADJUSTMENT));
                            }
                            CombatHelper.GainManaOnUnit(sourceEntity, mana);
                        }
                    }

                    // Player ships with gun ammo get the same computed amount as special ammo,
                    // with no duplicated-attack check. A ship that also has mana gains both.
                    if (sourceEntity.isPlayerShip && sourceEntity.hasGunAmmo && attackEventInfo.attackInfo.manaGainOnHit > 0)
                    {
                        var mana = attackEventInfo.attackInfo.manaGainOnHit;
                        if (sourceEntity.hasAdvancedStatModifiers)
                        {
                            mana += sourceEntity.advancedStatModifiers.value.GetModifier(AdvancedStatType.MANAGAIN_ON_ATTACK_FLAT_ADJUSTMENT);
                            mana = Mathf.CeilToInt(mana * sourceEntity.advancedStatModifiers.value.GetStatAsMultiplier(AdvancedStatType.MANAGAIN_ON_ATTACK_PERCENTAGE_ADJUSTMENT));
                        }
                        CombatHelper.GainShipSpecialAmmoOnUnit(sourceEntity, mana);
                    }
                }
                
                if (hitboxConfig.hitboxType != HitboxType.NONE)
                {
                    // The first hits entries of results are the colliders from this event's query.
                    for (int i = 0; i < hits; i++)
                    {
                        var targetEntity = results[i].gameObject.GetEntityLink().entity as GameEntity;

                        // Combat agents take precedence: an entity that is both gets only a combat
                        // event, and one that is neither is ignored.
                        if (targetEntity.hasCombatAgent)
                        {
                            CreateCombatEvent(sourceEntity, targetEntity, e);
                        }
                        else if (targetEntity.isDestructible)
                        {
                            combatContext.CreateDestructibleHitEvent(sourceEntity, targetEntity, attackEventInfo);
                        }
                    }
                }
                else
                {
                    if (e.hasTargetList)
                    {
                        foreach (var targetEntity in e.targetList.list)
                        {
                            // Null entries in the target list are skipped.
                            if (targetEntity != null)
                            {
                                if (targetEntity.hasCombatAgent)
                                {
                                    CreateCombatEvent(sourceEntity, targetEntity, e);
                                }
                                else if (targetEntity.isDestructible)
                                {
                                    combatContext.CreateDestructibleHitEvent(sourceEntity, targetEntity, attackEventInfo);
                                }
                            }
                        }
                    }
                    else if (e.hasTarget)
                    {
                        if (e.target.value != null)
                        {
                            if (e.target.value.hasCombatAgent)
                            {
                                CreateCombatEvent(sourceEntity, e.target.value, e);
                            }
                            else if (e.target.value.isDestructible)
                            {
                                combatContext.CreateDestructibleHitEvent(sourceEntity, e.target.value, attackEventInfo);
                            }
                        }
                    }
                }

                // Flagging the event destroyed is what lets Cleanup return its event info to the
                // pool.
                e.isDestroyed = true;
            }
        }

        public void Cleanup()
        {
            foreach (CombatEntity e in entities)
            {
                // Returns the event info of each destroyed event to the pool.
                if (e.isDestroyed)
                {
                    GenericPoolHandler.Instance.ReturnObjToPool(e.attackEventInfo.value);
                }
            }
        }

        /// <summary>
        /// Creates one combat event for a target that passes the heal and invincibility checks.
        /// Heals skip dead targets but ignore iframes and invincibility. Other events skip targets
        /// in iframes unless the attack ignores iframes, and then skip invincible targets.
        /// </summary>
        private void CreateCombatEvent(GameEntity source, GameEntity target, CombatEntity attackEventEntity)
        {
            var attackEventInfo = attackEventEntity.attackEventInfo.value;
            // Target flags are set before the early returns, so they match the latest target even
            // when no event is made.
            RaiseCombatFlags(attackEventInfo, source, target);
            
            // Switching the order of evaluation so target invincible remove the displayed numbers
            if (attackEventInfo.attackInfo.eventType == CombatEventType.HEAL)
            {
                if (target.hasCombatAgent && target.combatAgent.value.health.currValue <= 0)
                    return;
            }
            else if (target.hasIFrame && !attackEventInfo.attackInfo.IgnoresIFrames())
            {
                return;
            }

            if (attackEventInfo.attackInfo.eventType == CombatEventType.HEAL || !target.IsInvincible())
            {
                var nextCombatEvent = combatContext.CreateCombatEvent(source, target, attackEventInfo);

                // A fixed event value overwrites the event value on the new combat event.
                if (attackEventEntity.hasFixedEventValue)
                {
                    nextCombatEvent.combatEvent.value.combatEventInfo.eventVal = attackEventEntity.fixedEventValue.value;
                }

                // For a moving projectile, overrideHitDirection is set and the hit direction
                // becomes the projectile's movement direction.
                if (attackEventEntity.hasProjectileReference && attackEventEntity.projectileReference.value.hasProjectileMovement)
                {
                    nextCombatEvent.ReplaceProjectileReference(attackEventEntity.projectileReference.value);

                    nextCombatEvent.combatEvent.value.combatEventInfo.overrideHitDirection = true;
                    nextCombatEvent.combatEvent.value.combatEventInfo.hitDirection = attackEventEntity.projectileReference.value.projectileMovement.direction;
                }
            }
        }
        
        /// <summary>
        /// Marks attacks from the player ship, and adds the furriendly flag when that game flag is
        /// on; flags are only added here.
        /// </summary>
        private void RaiseAttackFlags(AttackEventInfo attackEventInfo)
        {
            if (attackEventInfo.source.isPlayerShip)
            {
                attackEventInfo.attackInfo.eventFlags |= CombatEventFlags.SOURCE_IS_PLAYER_SHIP;
                    
                if (GameplayHelper.GetMewGameFlags().HasFlag(MewGameFlags.FurriendlyShip))
                {
                    attackEventInfo.attackInfo.eventFlags |= CombatEventFlags.FURRIENDLY_SHIP;
                }
            }
        }
        
        /// <summary>
        /// Called for each target before its combat event is made, so the target flags describe the
        /// current target.
        /// </summary>
        private void RaiseCombatFlags(AttackEventInfo attackEventInfo, GameEntity source, GameEntity target)
        {
            // Flags are set on the shared attack info, so the previous target's flags are cleared
            // first.
            attackEventInfo.attackInfo.eventFlags &= ~(CombatEventFlags.TARGET_IS_WATER_BASED | CombatEventFlags.TARGET_IS_BURNING | CombatEventFlags.TARGET_HAS_BARRIER);

            // Water-trait entities and ships both count as water based.
            if (target.isWaterTrait || target.isShip)
            {
                attackEventInfo.attackInfo.eventFlags |= CombatEventFlags.TARGET_IS_WATER_BASED;
            }

            if (target.hasBurnCounter && target.burnCounter.value > 0)
            {
                attackEventInfo.attackInfo.eventFlags |= CombatEventFlags.TARGET_IS_BURNING;
            }

            // Cosmetic shield stacks above zero count as a barrier.
            if (target.hasAdvancedStatModifiers && target.advancedStatModifiers.value.GetModifier(AdvancedStatType.COSMETIC_SHIELD_STACKS) > 0)
            {
                attackEventInfo.attackInfo.eventFlags |= CombatEventFlags.TARGET_HAS_BARRIER;
            }
        }
    }
}

/*
 * Deals contact damage while an entity performs a charging attack. Each frame it counts down a
 * per-victim cooldown stored on the charger and sweeps a sphere along the facing for the distance
 * covered this frame. It creates a targeted attack event for each live victim that is new or whose
 * cooldown has run out, and restarts that victim's cooldown at tickFrequency. Cleanup drops
 * victims that were destroyed, killed or made inactive.
 */
using System.Linq;
using Entitas;
using UnityEngine;
using Entitas.Unity;

namespace Core
{
    public class ChargerAttackHandler : IExecuteSystem, ICleanupSystem
    {
        private GameContext context;
        private IGroup<GameEntity> entities;
        private Collider[] colliders;
        
        public ChargerAttackHandler(Contexts contexts)
        {
            context = contexts.game;
            entities = context.GetGroup(GameMatcher.AllOf(GameMatcher.ChargingAttack));
            colliders = new Collider[16];
        }

        public void Execute()
        {
            foreach (var e in entities)
            {
                var currentChargerAttackEntities = e.currentChargerAttackEntities.dictionary;
                var commandTime = Time.deltaTime;
                
                // Cooldowns are decremented for every tracked victim, touched or not, and may go
                // below zero.
                for (int i = currentChargerAttackEntities.Count - 1; i >= 0; i--)
                {
                    currentChargerAttackEntities[currentChargerAttackEntities.Keys.ElementAt(i)] -= commandTime;
                }

                var attackCommand = e.meleeAttackCommand;
                // The sweep length is the jump distance spread over postAttackDuration for this
                // frame. Example: maxJumpingDistance 6, postAttackDuration 0.5 and deltaTime 0.02
                // give 0.24, which is then scaled by the entity speed modifier.
                var maxDistancePercent = attackCommand.config.maxJumpingDistance / e.attackAnimation.postAttackDuration * commandTime;
                maxDistancePercent *= GameplayHelper.GetEntitySpeedModifier(e);
                
                // The sphere starts hitbox.offset ahead along the facing and uses the hitbox
                // radius.
                var hits = Physics.SphereCastAll(e.transform.value.position + e.facing.value * attackCommand.config.hitbox.offset, 
                                                attackCommand.config.hitbox.radius,
                                                e.facing.value,
                                                maxDistancePercent,
                                                Constants.LayerMask.EnemyAttackables,
                                                QueryTriggerInteraction.Collide);

                
                for (int i = 0; i < hits.Length; ++i)
                {
                    var colliderEntity = hits[i].collider.gameObject.GetEntityLink().entity as GameEntity;

                    // Destroyed, killed or inactive entities are ignored, so they are neither hit
                    // nor given a cooldown entry.
                    if (!colliderEntity.isDestroyed && !colliderEntity.isKilled && !colliderEntity.isInactive)
                    {
                        // First contact hits at once, and after that a victim is hit again only
                        // when its cooldown is at or below zero. Example: with tickFrequency 0.5,
                        // a victim touched continuously is hit at first contact and about every
                        // 0.5 s after that.
                        if (!currentChargerAttackEntities.ContainsKey(colliderEntity))
                        {
                            var attackEventInfo = GetAttackInfo(e, attackCommand);
                            // The victim is given directly, so the hitbox type is set to NONE and
                            // AttackEventProcessor skips its hitbox query.
                            attackEventInfo.hitbox.hitboxType = HitboxType.NONE;
                            Contexts.sharedInstance.combat.CreateAttackEventWithTarget(attackEventInfo, colliderEntity);
                            currentChargerAttackEntities.Add(colliderEntity, attackCommand.config.tickFrequency);   
                        }
                        else if (currentChargerAttackEntities[colliderEntity] <= 0f)
                        {
                            var attackEventInfo = GetAttackInfo(e, attackCommand);
                            attackEventInfo.hitbox.hitboxType = HitboxType.NONE;
                            Contexts.sharedInstance.combat.CreateAttackEventWithTarget(attackEventInfo, colliderEntity);
                            currentChargerAttackEntities[colliderEntity] = attackCommand.config.tickFrequency;
                        }
                    }
                }

                // Flagged every frame the charge lasts, whether or not anything was hit.
                e.isCombatChecked = true;
            }
        }

        /// <summary>
        /// Builds a pooled attack event for the charger. It carries the charger's hitbox, the enemy
        /// layer mask, one damage multiplier whose form depends on the attack element, the source
        /// stats and modifiers, and the config's effects.
        /// </summary>
        private AttackEventInfo GetAttackInfo(GameEntity e, MeleeAttackCommandComponent attackCommand)
        {
            var attackEventInfo = GenericPoolHandler.Instance.GetObjFromPool<AttackEventInfo>();
            attackEventInfo.Init(e);
            
            attackEventInfo.hitbox = attackCommand.config.hitbox;
            attackEventInfo.attackLayerMask = Constants.LayerMask.EnemyAttackables;

            var sourceStats = e.combatAgent.value.stats;
            var damageMultiplier = GenericPoolHandler.Instance.GetObjFromPool<DamageMultiplier>();
            attackEventInfo.attackInfo.eventElementalType = attackCommand.config.attackElement.ConvertFromUnitConfig();
            // Physical attacks pass the multiplier as the only argument. Other elements pass it as
            // the second of three arguments, with the others zero.
            if (attackCommand.config.attackElement == Elemental.PHYSICAL)
            {
                damageMultiplier.Init(attackCommand.config.attackMultiplier);
            }
            else
            {
                damageMultiplier.Init(0f, attackCommand.config.attackMultiplier, 0);
            }
            attackEventInfo.attackInfo.multipliers.Add(damageMultiplier);
            attackEventInfo.attackInfo.sourceStats = e.combatAgent.value.stats;
            attackEventInfo.attackInfo.modifiers.Copy(e.combatAgent.value.modifiers);
            attackEventInfo.effects.RegisterEffects(attackCommand.config.effects);
            
            return attackEventInfo;
        }

        public void Cleanup()
        {
            foreach (var e in entities)
            {
                var currentAttackEntities = e.currentChargerAttackEntities.dictionary;

                for (int i = currentAttackEntities.Count - 1; i >= 0; i--)
                {
                    var key = currentAttackEntities.Keys.ElementAt(i);

                    // A victim removed here and later live again is treated as new, so it is hit
                    // at first contact.
                    if (key.isDestroyed || key.isKilled || key.isInactive)
                    {
                        currentAttackEntities.Remove(key);
                    }
                }
            }
        }
    }
}

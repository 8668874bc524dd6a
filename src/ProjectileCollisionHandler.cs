/*
 * Routes projectile trigger enters and exits to the projectile's hit behaviour. Each collision
 * entity whose source is a combat proxy is filtered by the proxy's targeting flags for allies,
 * enemies and self. It is also filtered by the land-target flag and by a rule keeping healing
 * ticks off destructibles. An enter adds the other entity to the tick list and calls TriggerEnter,
 * while an exit removes it and calls TriggerExit; the tick list feeds ProjectileTickHandler.
 */
using Entitas;
using System;
using Gardaro;
using UnityEngine;
using ProjectStar;

public class ProjectileCollisionHandler : IExecuteSystem
{    
    CombatContext context;
    IGroup<CombatEntity> entities;
    public ProjectileCollisionHandler(Contexts contexts)
    {
        context = contexts.combat;
        entities = context.GetGroup(CombatMatcher
            .AllOf(CombatMatcher.Collision, CombatMatcher.ProjectileCollision)
            .AnyOf(CombatMatcher.CollisionEnter, CombatMatcher.CollisionExit));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var source = e.collision.source;
            var other = e.collision.other;
            if(! source.hasCombatProxyAgent) continue;

            var proxy = source.combatProxyAgent.sourceEntity;
            var projInfo = source.projectileInfo.value;

            if(other == null || other.isDestroyed) continue;
            // A target on the owner's side is skipped unless allies are targetable, and one on the
            // other side unless enemies are; CombatProcessor turns on ally targeting for reflected
            // projectiles.
            if(!source.isProxyTargetAllies && (
                source.isPlayerOwnedProxy && other.isPlayerControlled ||
                source.isEnemyOwnedProxy && other.isEnemy)
            ) continue;
            if(!source.isProxyTargetEnemies && (
                source.isPlayerOwnedProxy && other.isEnemy ||
                source.isEnemyOwnedProxy && other.isPlayerControlled)
            ) continue;
            // The owning entity is hit only when self targeting is on.
            if(!source.isProxyTargetSelf && proxy != null && other == proxy) continue;
            if(source.projectileInfo.value.specialProjectileFlags.HasFlag(SpecialProjectileFlags.DONT_HIT_LAND_TARGETS) && other.hasUnitConfig)
            {
                var otherUnitConfig = other.unitConfig.value;
                // With DONT_HIT_LAND_TARGETS set, units whose nav type is WATER or LAND_LARGE are
                // skipped.
                if(otherUnitConfig.agentNavtype == AgentNames.WATER || otherUnitConfig.agentNavtype == AgentNames.LAND_LARGE) continue;
            }
            // Self- or ally-targeting projectiles whose tick event is a heal never touch
            // destructibles.
            if((source.isProxyTargetSelf || source.isProxyTargetAllies) &
                source.projectileInfo != null && source.projectileInfo.value != null &&
                source.projectileInfo.value.onTickInfo != null &&
                source.projectileInfo.value.onTickInfo.combatEventType == CombatEventType.HEAL &&
                other.isDestructible
            ) continue;

            if(e.isCollisionEnter) // ENTER
            {
                if(projInfo.hitBehavior is IProjectileTick) // if isTick
                {
                    source.currentProjectileHitEntities.list.Add(other);
                    // A countdown of 0 makes ProjectileTickHandler tick this entity on its next
                    // Execute; after that it waits the projectile's tick time.
                    source.currentProjectileHitEntities.tickTime.Add(0f);   // It's a fire mushroom, damage will be done immediately when arrow is on the ground
                }
                if(projInfo.hitBehavior is IProjectileEnter enter)
                {
                    enter.TriggerEnter(proxy, other, source);
                }
            }
            else if(e.isCollisionExit) // EXIT
			{
                if(projInfo.hitBehavior is IProjectileTick) // if isTick
                {
                    // list and tickTime are parallel, so both lose the same index; an entity not
                    // in the list (IndexOf gives -1) is left alone.
                    var indexToRemove = source.currentProjectileHitEntities.list.IndexOf(other);
                    if(indexToRemove >= 0)
                    {
                        source.currentProjectileHitEntities.list.RemoveAt(indexToRemove);
                        source.currentProjectileHitEntities.tickTime.RemoveAt(indexToRemove);
                    }
                }
                if(projInfo.hitBehavior is IProjectileExit exit)
                {
                    exit.TriggerExit(proxy, other, source);
                }
            }
        }
    }
}

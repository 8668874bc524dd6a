/*
 * Runs repeating ticks for active projectiles that hold a hit list. Each listed entity's countdown
 * drops by the frame time. When it reaches zero, the hit behaviour's tick fires and the countdown
 * resets to the projectile's tick time. Cleanup then prunes destroyed or killed entities from both
 * parallel lists.
 */
using Entitas;
using Gardaro;
using UnityEngine;
using ProjectStar;

public class ProjectileTickHandler : IExecuteSystem, ICleanupSystem
{    
    GameContext context;
    IGroup<GameEntity> entities;
    public ProjectileTickHandler(Contexts contexts)
    {
        context = contexts.game;
        entities = context.GetGroup(GameMatcher
            .AllOf(GameMatcher.CurrentProjectileHitEntities)
            .NoneOf(GameMatcher.Inactive, GameMatcher.InActiveTrap)
        );
    }

    public void Execute()
    {
        float dt = Time.deltaTime;
        foreach(var e in entities)
        {
            var hitEntitiesComp = e.currentProjectileHitEntities;

            var hitEntities = hitEntitiesComp.list;
            var hitEntitiesTickTime = hitEntitiesComp.tickTime;
            for(int i = hitEntities.Count - 1; i >= 0; i--)
            {
                var hitEntity = hitEntities[i];
                var projInfo = e.projectileInfo.value;

                // Update the tick time
                hitEntitiesTickTime[i] -= dt;

                // Example: with a tick time of 0.5 and a starting countdown of 0, the entity ticks
                // on the first frame and then each time 0.5 seconds of frame time add up; any
                // overshoot is dropped by the reset.
                if(hitEntitiesTickTime[i] <= 0f)
                {
                    (projInfo.hitBehavior as IProjectileTick).TriggerTick(e.combatProxyAgent.sourceEntity, hitEntity, e);
                    hitEntitiesTickTime[i] = projInfo.tickTime;
                }
            }
        }
    }


    public void Cleanup()
    {
        foreach(var e in entities)
        {
            var hitEntitiesComp = e.currentProjectileHitEntities;

            var hitEntities = hitEntitiesComp.list;
            var hitEntitiesTickTime = hitEntitiesComp.tickTime;
            // Walking backwards keeps the remaining indices valid as items are removed, and each
            // index is removed from both lists to keep them aligned.
            for(int i = hitEntities.Count - 1; i >= 0; i--)
            {
                if(hitEntities[i].isDestroyed || hitEntities[i].isKilled)
                {
                    hitEntitiesTickTime.RemoveAt(i);
                    hitEntities.RemoveAt(i);
                }
            }
        }
    }
}

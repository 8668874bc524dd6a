/*
 * Tears down every unit spawner tagged ToDeactivate. Each living enemy is despawned and its AI
 * entities destroyed. Then the spawner's count and list are reset, ToDeactivate is cleared, the
 * spawner is marked inactive and OnDespawnComplete fires. Before an enemy goes, the spawner's
 * later respawn is prepared. A respawnable spawner queues a zero-delay timer on the enemy's table
 * entry. Other spawners recompute isFirstInit, which decides whether ActivateAllSpawners spawns
 * them again.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using UnityEngine.UI;
using BehaviorDesigner.Runtime;
using Entitas.Unity;

public class DeactivateSpawner : IExecuteSystem {
    
    IGroup<WorldEntity> entities;
    List<WorldEntity> buffer = new List<WorldEntity>(16);
    AIContext aIContext;

    public DeactivateSpawner(Contexts contexts) {
        aIContext = contexts.aI;
        entities = contexts.world.GetGroup(WorldMatcher.AllOf(WorldMatcher.UnitSpawner, WorldMatcher.ToDeactivate));
    }

    public void Execute() {
        if(entities.count == 0)
            return;
        // The group is copied because clearing ToDeactivate removes the entity from the group
        // partway through.
        entities.GetEntities(buffer);
        for (int i = entities.count; i > 0; --i) {
            var e = buffer[i - 1];
            foreach (var enemy in e.spawnedEnemies.value) {
                if (e.isCanRespawn)
                {
                    // Already killed enemies get no timer here and are also skipped by the despawn
                    // steps further down.
                    var enemyEntity = enemy.GetEntityLink().entity as GameEntity;
                    if(enemyEntity.isKilled)
                        continue;
                    if (enemyEntity.spawnTableItem != null)
                    {
                        for (int j = 0; j < e.unitSpawner.spawner.spawnedObjs.Count; j++)
                        {
                            SpawnTableItem item = e.unitSpawner.spawner.spawnedObjs[j].tableItem;
                            if (enemyEntity.spawnTableItem.value.spawnConfig == item.spawnConfig && enemyEntity.spawnTableItem.value.probability == item.probability)
                            {
                                // A zero delay queues the respawn immediately instead of after
                                // respawnTime, using the same config-and-probability match as
                                // ActivateAllSpawners.
                                e.unitSpawner.spawner.spawnedObjs[j].deadTimer.Add(0);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    if (e.unitSpawner.spawner.spawnType == SpawnType.TRIGGER_SPAWN || e.unitSpawner.spawner.spawnType == SpawnType.REGULAR)
                    {
                        // For REGULAR and TRIGGER_SPAWN, a flag that is already set stays set.
                        // Otherwise it becomes true if any tracked enemy is still alive. Example:
                        // three enemies with two killed gives true, so the wave comes back; all
                        // three killed gives false.
                        if (!e.isFirstInit)
                        {
                            if (e.spawnedEnemies.value.Count > 0)
                            {
                                e.isFirstInit = false;
                                foreach (var item in e.spawnedEnemies.value)
                                {
                                    if (!(item.GetEntityLink().entity as GameEntity).isKilled)
                                    {
                                        e.isFirstInit = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                e.isFirstInit = false;
                            }
                        }
                    }
                    else
                    {
                        // Every other spawn type always spawns afresh on its next activation.
                        e.isFirstInit = true;
                    }
                }
                
                var entity = enemy.GetEntityLink().entity as GameEntity;
                if(entity.isKilled) continue;
                // The AI entity linked to this game entity is destroyed, together with every AI
                // entity that points at it.
                var aIEntity = aIContext.GetEntityWithGameEntity(entity);
                foreach (var aIEntity1 in aIContext.GetEntitiesWithAIEntity(aIEntity)) {
                    aIEntity1.isDestroyed = true;
                }
                aIEntity.isDestroyed = true;    
                // NPCs keep their behaviour tree running; other enemies have it switched off
                // before despawning.
                if(!entity.isNPC && entity.hasBehaviourTree)
                    entity.behaviourTree.value.enabled = false;
                if (e.hasSpawnerOverrideDuration)
                {
                    bool instantFade = false;
                    // With an override duration, trigger spawners fade out instantly, while other
                    // types fade over the overridden time.
                    if (e.unitSpawner.spawner.spawnType == SpawnType.TRIGGER_SPAWN)
                    {
                        instantFade = true;
                    }
                    entity.baseEnemyBehaviour.value.OverrideFadeTime(e.spawnerOverrideDuration.value, instantFade);
                }
                entity.baseEnemyBehaviour.value.Despawn(true);
            }

            // The list is cleared only after the loop, because clearing it while iterating over it
            // would break the foreach.
            e.spawnerCurrentCount.value = 0;
            e.spawnedEnemies.value.Clear();
            e.isToDeactivate = false;
            e.isInactive = true;
            e.spawnerCallback.OnDespawnComplete.Dispatch();
        }
    }
}

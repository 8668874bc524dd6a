/*
 * Spawns the first wave of every unit spawner entity that is neither a quest nor an infinity
 * spawner and still carries the isFirstInit flag. Nothing runs while a despawn-scene command is
 * set, while the config switch activateAllSpawners is off, or after game over. For each
 * spawned-object entry it rolls the entry's probability once. On success it spawns spawnCount
 * units, adds them to the entity's spawnedEnemies list and attaches callbacks that take a unit out
 * of that list and, on respawn, queue a timer on the matching entry. Clearing isFirstInit means
 * each entity is spawned once, until DeactivateSpawner or RespawnInternalPortal sets the flag
 * again.
 */
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using Entitas;
using Gardaro;
using ProjectStar;
using Entitas.Unity;
using UnityEngine;
public class ActivateAllSpawners : IExecuteSystem
{
    IGroup<WorldEntity> entities;
    
    public ActivateAllSpawners(Contexts contexts)
    {
        entities = contexts.world.GetGroup(
            WorldMatcher.AllOf(WorldMatcher.UnitSpawner)
            .NoneOf(WorldMatcher.QuestSpawner, WorldMatcher.InfinitySpawner)
        );
    }
    public void Execute()
    {
        if(Contexts.sharedInstance.world.isDespawnSceneCommand)
            return;
        if(!AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.activateAllSpawners) {
            return;
        }
        if(Contexts.sharedInstance.framework.isGameOver) {
            return;
        }
        foreach (WorldEntity e in entities)
        {
            // The two callbacks built below capture this entity, so they keep editing the right
            // spawner's enemy list after this loop has moved on.
            WorldEntity entity = e;
            UnitSpawner script = e.unitSpawner.spawner;
            if (entity.isFirstInit)
            {
                // An entity whose spawner script is null keeps isFirstInit set, so it is tried
                // again on the next frame.
                if (script == null)
                    continue;
                // The flag is cleared before any unit is spawned, so the next frame does not spawn
                // this wave a second time.
                entity.isFirstInit = false;
                for (int i = 0; i < script.spawnedObjs.Count; i++)
                {
                    SpawnedObjects obj = script.spawnedObjs[i];
                    // The probability roll happens once per entry, not once per unit, so all
                    // spawnCount units of an entry spawn or none do.
                    var getNextEnemy = GetEnemyConfig(obj.tableItem);
                    if (getNextEnemy != null)
                    {
                        for (int j = 0; j < obj.tableItem.spawnCount; j++)
                        {
                            Vector3 position = script.transform.position;
                            // RADIUS spawners scatter each unit separately inside their radius;
                            // any other spawn location stacks every unit on the spawner's own
                            // position.
                            if (script.spawnLocation == SpawnLocation.RADIUS)
                                position = GetRandomPosition(script);
                            // A plain removal: the unit leaves the list and no respawn is queued.
                            Action<GameObject> removeAction = (GameObject go) =>
                            {
                                entity.spawnedEnemies.value.Remove(go);
                            };
                            // Besides the removal, this looks up the first spawnedObjs entry whose
                            // spawnConfig and probability both equal the dead unit's table item.
                            // It adds respawnTime to that entry's deadTimer. Two entries with the
                            // same config and probability therefore always resolve to the first of
                            // them.
                            Action<GameObject> RespawnableAction = (GameObject go) =>
                            {
                                entity.spawnedEnemies.value.Remove(go);
                                var linkEntity = go.GetEntityLink().entity as GameEntity;
                                if (linkEntity.spawnTableItem != null)
                                {
                                    for (int k = 0; k < entity.unitSpawner.spawner.spawnedObjs.Count; k++)
                                    {
                                        SpawnTableItem item = entity.unitSpawner.spawner.spawnedObjs[k].tableItem;
                                        if (linkEntity.spawnTableItem.value.spawnConfig == item.spawnConfig && linkEntity.spawnTableItem.value.probability == item.probability)
                                        {
                                            entity.unitSpawner.spawner.spawnedObjs[k].deadTimer.Add(script.respawnTime);
                                            break;
                                        }
                                    }
                                }
                            };
                            
                            // Without a level override file the factor stays 0, so playerLevel
                            // becomes 0 and the spawner's own Level wins.
                            float level = 0;
                            if(script.levelOverrrideDataFile != null) {
                                level = script.levelOverrrideDataFile.levelOverride;
                            }
                            // The cast truncates toward zero. Example: an override of 1.5 with
                            // game level 7 gives 10.5, which becomes 10.
                            var playerLevel = (int)(level * Contexts.sharedInstance.gameState.level.value);
                            var lvl = script.Level;
                            // Unless scaling is disabled, the level is the larger of the two. With
                            // script.Level 8 and playerLevel 10 the result is 10; with playerLevel
                            // 5 it stays 8.
                            if(!AddressableSingletonScriptableObject<GameConfig>.Instance.development.disableEnemyLevelScaling) {
                                lvl = playerLevel > script.Level ? playerLevel : script.Level;
                            }
                            if(GameplayHelper.HasMewGameFlag(MewGameFlags.RufferEnemies)) {
                                // Example: level 10 with amplifyLevel 1.25 gives 12.5, which
                                // RoundToInt turns into 12, the even neighbour.
                                lvl = UnityEngine.Mathf.RoundToInt(lvl * AddressableSingletonScriptableObject<GameConfig>.Instance.mewGameSettings.amplifyLevel);
                            }
                            var spawnData = new SpawnData()
                                .AddEnemyData(getNextEnemy, position, script.facingDirection, lvl, script.doNotDespawnEnemy)
                                .AddSpawnerDetails(script.transform.position, script.radius, obj.tableItem.probability)
                                .AddCallBacks(RespawnableAction, removeAction);
                            
                            GameObject enemy = spawnData.SpawnUnit(0.5f);

                            BaseEnemyBehaviour baseEnemyBehaviour = enemy.GetComponent<BaseEnemyBehaviour>();
                            // The material refresh is keyed by the name of the scene that holds
                            // the spawner, not the scene that is currently active.
                            baseEnemyBehaviour.RefreshMaterial(script.transform.gameObject.scene.name);
                            
                            // Units are tracked here, and CheckMonsterSpawnerCleared treats the
                            // spawner as cleared once this list is empty again.
                            entity.spawnedEnemies.value.Add(enemy);

                            if (entity.spawnLocation.value == SpawnLocation.WAYPOINT)
                            {
                                SharedGameObjectList variable =
                                    (SharedGameObjectList)baseEnemyBehaviour.behaviourTree.GetVariable(
                                        "PatrolPoints");
                                variable = (SharedGameObjectList)entity.waypoint.value;
                                // PatrolPoints ends up holding the spawner entity's waypoint list,
                                // cast to SharedGameObjectList.
                                baseEnemyBehaviour.behaviourTree.SetVariableValue("PatrolPoints", variable);

                                baseEnemyBehaviour.AddWaypointComponent();
                                
                                // Set distance so it doesnt clumb together on spawntime
                                if (getNextEnemy.unitType == UnitType.Ship)
                                {
                                    // Ships get twice the spacing factor. For agentRadius 2,
                                    // MinimumDistance is 4.8 for a ship and 2.4 for anything else.
                                    baseEnemyBehaviour.behaviourTree.SetVariableValue("MinimumDistance",
                                        getNextEnemy.agentRadius * 2.4f); //magic number
                                }
                                else
                                {
                                    baseEnemyBehaviour.behaviourTree.SetVariableValue("MinimumDistance",
                                        getNextEnemy.agentRadius * 1.2f); //magic number
                                }
                            }
                            else
                                baseEnemyBehaviour.behaviourTree.SetVariableValue("PatrolPoints", null);

                            GameEntity linkedGameEntity;
                            // Enemy input behaviour is only set when the spawned object links to a
                            // GameEntity.
                            if (enemy.GetSpecificEntity<GameEntity>(out linkedGameEntity))
                                InputStackEnemyDisabler.SetEnemyBehaviour(linkedGameEntity);
                        }
                    }
                    else
                    {
                        // Monster not available: start its respawn timer
                        obj.deadTimer.Add(script.respawnTime);
                    }

                    script.spawnedObjs[i] = obj;
                }

                // Fires once per entity with the full list, even when every roll failed and the
                // list is empty. The null-conditional skips it when there is no dispatcher.
                entity.spawnerCallback.OnSpawnComplete?.Dispatch(entity.spawnedEnemies.value);
            }
        }
    }
    
    /// <summary>
    /// Picks a uniform random point in a disc of the spawner's radius. The circle's y maps onto
    /// world z, and world y is forced to 0 instead of the spawner's height.
    /// </summary>
    Vector3 GetRandomPosition(UnitSpawner spawner)
    {
        Vector3 pos = spawner.transform.position;
        Vector2 randPos = UnityEngine.Random.insideUnitCircle * spawner.radius;
        return new Vector3(pos.x + randPos.x, 0, pos.z + randPos.y);
    }

    UnitConfig GetEnemyConfig(SpawnTableItem spawn)
    {
        // Range(0, 1f) can return 1, so a probability of 0 or less never spawns and a probability
        // above 1 always does. With 0.3, roughly three rolls in ten succeed.
        if (UnityEngine.Random.Range(0, 1f) < spawn.probability)
        {
            return spawn.spawnConfig;
        }
        return null;
    }
}

/*
 * Spawns the first wave of ordinary unit spawners. Each frame it takes every active spawner still
 * marked for first initialisation, excluding quest and infinity spawners, and clears that mark so
 * the wave runs once. For each slot in the spawner's spawned object list, one probability roll
 * decides between creating the item's spawn count of enemies through SpawnData and queuing a
 * respawn timer. Spawned enemies are added to the entity's list, given patrol settings and, for
 * trigger spawns, spawn VFX. Their deaths are wired to add respawn timers that SpawnerRespawn
 * counts down. The spawn-complete event on the entity then receives the full list.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.Unity;
using Gardaro;
using UnityEngine;
using Sigtrap.Relays;
using BehaviorDesigner.Runtime;

namespace ProjectStar
{
    public class UpdateMonsterSpawners : IExecuteSystem
    {
        IGroup<WorldEntity> entities;
        /// <summary>
        /// Reusable list for a snapshot of the group; the capacity of 8 is only a starting size.
        /// </summary>
        readonly List<WorldEntity> buffer = new List<WorldEntity>(8);
        
        public UpdateMonsterSpawners(Contexts contexts)
        {
            entities = contexts.world.GetGroup(WorldMatcher.AllOf(WorldMatcher.UnitSpawner, WorldMatcher.ActivateSpawner, WorldMatcher.FirstInit).NoneOf(WorldMatcher.QuestSpawner, WorldMatcher.InfinitySpawner));
        }

        public void Execute()
        {
            // Copying first is needed because clearing isFirstInit below removes the entity from
            // the group while it is being iterated.
            entities.GetEntities(buffer);
            foreach (var e in buffer)
            {

                var spawner = e.unitSpawner.spawner;
                // Without clearing this, the spawner would spawn its wave again every frame while
                // it stays active.
                e.isFirstInit = false;
                // Marks the spawner active so SpawnerRespawn can turn expired timers into
                // respawns.
                e.isInactive = false;
                for (int i = 0; i < spawner.spawnedObjs.Count; i++)
                {
                    var spawnedObject = spawner.spawnedObjs[i];

                    // A single roll covers all spawnCount enemies of a slot: probability 0.4 with
                    // spawnCount 2 gives two enemies or none.
                    var enemyConfig = GetEnemyConfig(spawnedObject.tableItem);

                    if (enemyConfig != null)
                    {
                        for (int j = 0; j < spawnedObject.tableItem.spawnCount; j++)
                        {

                            Vector3 spawnPosition = spawner.transform.position;

                            if (spawner.spawnLocation == SpawnLocation.RADIUS)
                            {
                                spawnPosition = GetRandomPosition(spawner);
                            }

                            // Removes the enemy from the list without queuing a respawn.
                            System.Action<GameObject> deathplosionEndAction = (go) =>
                            {
                                e.spawnedEnemies.value.Remove(go);
                            };

                            // Stops early when the enemy has no game entity link; otherwise the
                            // first slot with the same spawn config and probability gets a new
                            // timer of respawnTime.
                            System.Action<GameObject> onRespawnAction = (go) =>
                            {
                                e.spawnedEnemies.value.Remove(go);
                                var entity = go.GetEntityLink().entity as GameEntity;
                                if (entity == null)
                                {
                                    return;
                                }
                                if (entity.spawnTableItem != null)
                                {
                                    for (int j = 0; j < e.unitSpawner.spawner.spawnedObjs.Count; j++)
                                    {
                                        var tableItem = e.unitSpawner.spawner.spawnedObjs[j].tableItem;
                                        if (entity.spawnTableItem.value.spawnConfig == tableItem.spawnConfig &&
                                            entity.spawnTableItem.value.probability == tableItem.probability)
                                        {
                                            e.unitSpawner.spawner.spawnedObjs[j].deadTimer.Add(spawner.respawnTime);
                                            break;
                                        }
                                    }
                                }
                            };

                            GameObject respawningEnemy;

                            float overrideLevel = 0;
                            if (spawner.levelOverrrideDataFile != null)
                                overrideLevel = spawner.levelOverrrideDataFile.levelOverride;

                            // Level example: override factor 2 at game-state level 6 gives 12, so
                            // with spawner level 10 the enemy gets 12 unless level scaling is
                            // disabled. With amplifyLevel 1.5, the flag then makes it 18.
                            int overrideLevelCalculated = (int)(overrideLevel * Contexts.sharedInstance.gameState.level.value);
                            
                            var unitLevel = spawner.Level;

                            var calculatedEnemyLevel = unitLevel;

                            if (!AddressableSingletonScriptableObject<GameConfig>.Instance.development
                                    .disableEnemyLevelScaling)
                            {
                                calculatedEnemyLevel = overrideLevelCalculated > unitLevel
                                    ? overrideLevelCalculated
                                    : unitLevel;
                            }

                            if (GameplayHelper.HasMewGameFlag(MewGameFlags.RufferEnemies))
                            {
                                calculatedEnemyLevel = Mathf.RoundToInt(AddressableSingletonScriptableObject<GameConfig>
                                    .Instance.mewGameSettings.amplifyLevel * calculatedEnemyLevel);
                            }
                            
                            var populateEnemyData = new SpawnData();
                            // Passes the spawner's SpawnAsNPC setting, which the infinity spawner
                            // does not.
                            var callback = populateEnemyData.AddEnemyData(enemyConfig, spawnPosition, spawner.facingDirection, calculatedEnemyLevel, spawner.doNotDespawnEnemy, spawner.SpawnAsNPC)
                                        .AddSpawnerDetails(spawner.transform.position, spawner.radius,
                                            spawnedObject.tableItem.probability)
                                        .AddCallBacks(onRespawnAction, deathplosionEndAction);

                            // With an override duration, SpawnUnit is also told whether the
                            // spawner is a trigger spawn; without one, the default call is used.
                            if (e.hasSpawnerOverrideDuration)
                            {
                                var isFromTriggerSpawn = false;
                                if (spawner.spawnType == SpawnType.TRIGGER_SPAWN)
                                {
                                    isFromTriggerSpawn = true;
                                }
                                
                                respawningEnemy = callback.SpawnUnit(e.spawnerOverrideDuration
                                    .value, isFromTriggerSpawn);
                            }
                            else
                            {
                                respawningEnemy = callback.SpawnUnit();
                            }

                            var baseEnemyBehaviour = respawningEnemy.GetComponent<BaseEnemyBehaviour>();
                            var curScene = spawner.gameObject.scene.name;
                            baseEnemyBehaviour.RefreshMaterial(curScene);
                            e.spawnedEnemies.value.Add(respawningEnemy);
                            
                            // PatrolPoints comes from the entity's waypoint list for waypoint
                            // spawners and is cleared otherwise. Ships get a minimum distance of
                            // 2.4 agent radii and other units 1.2, so radius 1.5 gives 3.6 or 1.8.
                            if (e.spawnLocation.value == SpawnLocation.WAYPOINT)
                            {
                                var patrolPoints = (SharedGameObjectList) baseEnemyBehaviour.behaviourTree.GetVariable("PatrolPoints");
                                patrolPoints = (SharedGameObjectList) e.waypoint.value;
                                baseEnemyBehaviour.behaviourTree.SetVariableValue("PatrolPoints", patrolPoints);
                                
                                baseEnemyBehaviour.AddWaypointComponent();

                                if (enemyConfig.unitType == UnitType.Ship)
                                {
                                    baseEnemyBehaviour.behaviourTree.SetVariableValue("MinimumDistance", enemyConfig.agentRadius * 2.4f);
                                }
                                else
                                {
                                    baseEnemyBehaviour.behaviourTree.SetVariableValue("MinimumDistance", enemyConfig.agentRadius * 1.2f);
                                }
                            }
                            else 
                            {
                                baseEnemyBehaviour.behaviourTree.SetVariableValue("PatrolPoints", null);
                            }
                            // VFX plays only for trigger spawns that have a VFX source assigned.
                            if (spawner.spawnType == SpawnType.TRIGGER_SPAWN && spawner.spawnVFX != null)
                            {
                                var spawnVFXSource = spawner.spawnVFX;
                                var spawnPos = GameplayHelper.GetSpawnPosition(spawnVFXSource, respawningEnemy.GetEntityLink().entity as GameEntity, out Transform spawnPointInUse);
                                spawnVFXSource.Spawn(spawnPos, respawningEnemy.GetEntityLink()
                                    .entity as GameEntity, spawnVFXSource.VFXSpawnPoint);
                            }
                        }
                    }
                    else
                    {
                        // A failed roll sends the slot straight into the respawn countdown with a
                        // full respawnTime.
                        spawnedObject.deadTimer.Add(spawner.respawnTime);
                    }

                    spawner.spawnedObjs[i] = spawnedObject;
                }
                // Fires once per spawner after all its slots, including when no roll passed.
                e.spawnerCallback.OnSpawnComplete?.Dispatch(e.spawnedEnemies
                    .value); //Callback to all listeners in the callback trigger spawner
            }
        }

        Vector3 GetRandomPosition(UnitSpawner spawner)
        {
            Vector3 centerPosition = spawner.transform.position;

            // The offset lies in the XZ plane within the radius, and the height is forced to 0.
            Vector2 randomPositionOffsetXZ = UnityEngine.Random.insideUnitCircle * spawner.radius;

            return new Vector3(centerPosition.x + randomPositionOffsetXZ.x, 0,
                centerPosition.z + randomPositionOffsetXZ.y);
        }

        UnitConfig GetEnemyConfig(SpawnTableItem spawn)
        {
            // A probability of 0 or below never passes; 0.25 passes about one time in four.
            if (UnityEngine.Random.Range(0.0f, 1.0f) < spawn.probability)
            {
                return spawn.spawnConfig;
            }

            return null;
        }
    }
}

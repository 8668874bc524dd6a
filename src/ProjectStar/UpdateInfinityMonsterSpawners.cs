/*
 * Spawns the enemies of infinity spawners each time an activate-spawner component is added to one,
 * reacting to that change rather than polling. For every slot in the spawner's spawned object list
 * it rolls the table item's probability once. A pass spawns the item's spawn count of enemies
 * through SpawnData; a fail queues a respawn timer on the slot instead. Each spawned enemy is tied
 * back to its spawner entity in three ways. It is listed in the entity's spawned enemies, linked
 * as an infinity spawn, and registered with a check that fires the entity's all-killed event once
 * every listed enemy is killed. After all slots, listeners on the entity's spawn-complete event
 * receive the spawned enemies list.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.Unity;
using Gardaro;
using UnityEngine.SceneManagement;
using UnityEngine;
using Sigtrap.Relays;
using BehaviorDesigner.Runtime;

namespace ProjectStar
{
    /// <summary>
    /// Refresh Infinity Monster Spawns, works the same as UpdateMonsterSpawners
    /// </summary>
    public class UpdateInfinityMonsterSpawners: ReactiveSystem<WorldEntity>
    {
        IGroup<WorldEntity> entities;
        public UpdateInfinityMonsterSpawners(Contexts contexts)
            : base(contexts.world)
        {
            entities = contexts.world.GetGroup(WorldMatcher.AllOf(WorldMatcher.InfinitySpawner, WorldMatcher.ActivateSpawner));
        }
        
        /// <summary>
        /// The parameter shadows the group field, so only the collected entities, already passed
        /// through Filter, are processed.
        /// </summary>
        protected override void Execute(List<WorldEntity> entities)
        {
            foreach (var e in entities)
            {
                // Entities without a unit spawner, and spawners whose object is gone, are skipped
                // without changes.
                if (e.hasUnitSpawner)
                {
                    var spawner = e.unitSpawner.spawner;

                    if (spawner == null || spawner.transform == null) continue;

                    // Clearing inactive lets SpawnerRespawn turn this spawner's expired timers
                    // into respawns.
                    e.isInactive = false;
                    for (int i = 0; i < spawner.spawnedObjs.Count; i++)
                    {
                        var spawnedObject = spawner.spawnedObjs[i];

                        // One roll per slot decides all spawnCount enemies of that slot together:
                        // probability 0.5 with spawnCount 3 gives either three enemies, or none
                        // plus one timer.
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

                                // Only removes the enemy from the spawner's list and queues no
                                // respawn.
                                System.Action<GameObject> deathplosionEndAction = (go) =>
                                {
                                    e.spawnedEnemies.value.Remove(go);
                                };

                                // Slots are matched by the table item's spawn config and
                                // probability rather than by reference, so a copied table item on
                                // the enemy still finds its slot. The first match gets a timer of
                                // respawnTime.
                                System.Action<GameObject> onRespawnAction = (go) =>
                                {
                                    e.spawnedEnemies.value.Remove(go);

                                    var entity = go.GetEntityLink().entity as GameEntity;
                                    if (entity != null)
                                    {
                                        if (entity.hasSpawnTableItem)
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
                                    }
                                    
                                };

                                GameObject respawningEnemy;

                                float overrideLevel = 0;
                                if (spawner.levelOverrrideDataFile != null)
                                    overrideLevel = spawner.levelOverrrideDataFile.levelOverride;

                                // Truncation to int happens after multiplying: 0.8 times level 9
                                // is 7.2, giving 7.
                                int overrideLevelCalculated = (int)(overrideLevel * Contexts.sharedInstance.gameState.level.value);

                                // Unlike the normal spawner, this subtracts the enemy bonus levels
                                // first and applies no amplification afterwards. Spawner level 20
                                // with 5 bonus levels gives 15, and then the larger of 15 and the
                                // override-scaled level is used.
                                int unitLevel = spawner.Level - GameplayHelper.GetEnemyBonusLevels();
                                
                                int calculatedEnemyLevel = unitLevel;
                                if (!AddressableSingletonScriptableObject<GameConfig>.Instance.development
                                        .disableEnemyLevelScaling)
                                {
                                    calculatedEnemyLevel = overrideLevelCalculated > unitLevel ? overrideLevelCalculated : unitLevel;
                                }

                                var populateEnemyData = new SpawnData();
                                // The trailing false is passed where the normal spawner passes its
                                // SpawnAsNPC setting.
                                var callback = populateEnemyData.AddEnemyData(enemyConfig, spawnPosition, spawner.facingDirection, calculatedEnemyLevel,
                                            spawner.doNotDespawnEnemy, false)
                                        .AddSpawnerDetails(spawner.transform.position, spawner.radius,
                                            spawnedObject.tableItem.probability)
                                        .AddCallBacks(onRespawnAction, deathplosionEndAction);

                                // Unlike the normal spawner, no trigger-spawn flag is passed along
                                // with the override duration.
                                if (e.hasSpawnerOverrideDuration)
                                {
                                    respawningEnemy = callback.SpawnUnit(e.spawnerOverrideDuration
                                        .value);
                                }
                                else
                                {
                                    respawningEnemy = callback.SpawnUnit();
                                }
                                
                                var baseEnemyBehaviour = respawningEnemy.GetComponent<BaseEnemyBehaviour>();
                                var curScene = spawner.gameObject.scene.name;
                                baseEnemyBehaviour.RefreshMaterial(curScene);

                                baseEnemyBehaviour.SetInfinitySpawn(e);
                                e.spawnedEnemies.value.Add(respawningEnemy);

                                //register to allKilled
                                System.Action checkAllKilled = delegate {
                                    // allKilled starts false and only becomes true inside the
                                    // loop, so an empty spawned list never dispatches the
                                    // all-killed event. A single enemy that is not killed stops
                                    // the scan with false.
                                    var allKilled = false;
                                    foreach (var spawnedGo in e.spawnedEnemies.value) {
                                        var spawnedEnemy = spawnedGo.GetEntityLink().entity as GameEntity;
                                        if (!spawnedEnemy.isKilled) {
                                            allKilled = false;
                                            break;
                                        }
                                        allKilled = true;
                                    }
                                    if (allKilled)
                                        e.spawnerCallback.OnAllKilled?.Dispatch();
                                };
                                // A check is added for every enemy spawned, so several identical
                                // checks can listen at once, and each one scans the whole list.
                                e.spawnerCallback.CheckAllKilled.AddListener(checkAllKilled);
                                 //unregister from allKilled
                                e.spawnerCallback.OnAllKilled.AddOnce(delegate {
                                    // Once all are killed, every check is removed, so later check
                                    // requests do nothing until new enemies register again.
                                    e.spawnerCallback.CheckAllKilled.RemoveAll();
                                });

                                // Waypoint spawners feed the entity's waypoint list to the tree's
                                // PatrolPoints and set a minimum distance of 2.4 agent radii for
                                // ships and 1.2 for other units; other placements clear
                                // PatrolPoints.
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
                                
                            }
                        }
                        else
                        {
                            // A failed roll delays the whole slot by respawnTime; SpawnerRespawn
                            // tries again once the timer runs out.
                            spawnedObject.deadTimer.Add(spawner.respawnTime);
                        }

                        // Writes the slot back into the list; if the slot type is a struct, this
                        // is what keeps changes made through the local copy.
                        spawner.spawnedObjs[i] = spawnedObject;
                    }
                    // Dispatched once per activation after every slot, with the whole list, which
                    // can also hold enemies still listed from earlier activations.
                    e.spawnerCallback.OnSpawnComplete?.Dispatch(e.spawnedEnemies
                        .value); //Callback to all listeners in the callback trigger spawner
                }
            }
        }
        
        Vector3 GetRandomPosition(UnitSpawner spawner)
        {
            Vector3 centerPosition = spawner.transform.position;
            Vector2 randomPositionOffsetXZ = Random.insideUnitCircle * spawner.radius;
            return new Vector3(centerPosition.x + randomPositionOffsetXZ.x, 0,
                centerPosition.z + randomPositionOffsetXZ.y);
        }

        UnitConfig GetEnemyConfig(SpawnTableItem spawn)
        {
            if (Random.Range(0.0f, 1.0f) < spawn.probability)
            {
                return spawn.spawnConfig;
            }
            
            return null;
        }
        
        protected override bool Filter(WorldEntity entity)
        {
            // Reacts only to infinity spawners; other spawners with ActivateSpawner added are
            // collected but dropped here.
            return entity.isInfinitySpawner;
        }
        
        protected override ICollector<WorldEntity> GetTrigger(IContext<WorldEntity> context) {
            // Collects on the Added event only, so an entity whose ActivateSpawner stays on is not
            // collected again until the component is removed and added anew.
            return context.CreateCollector(WorldMatcher.ActivateSpawner.Added());
        }
    }
}

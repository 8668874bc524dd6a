    /*
     * Counts down per-slot respawn timers for unit spawners that can respawn, and spawns a
     * replacement enemy when a timer runs out. Each slot in a spawner's spawned object list pairs
     * a spawn table item with a list of timers, one per pending respawn. The timers advance only
     * while input is in world state. Respawn rolls the item's probability, then places and
     * configures a pooled enemy. It hooks the enemy's death so that a new timer is added to the
     * matching slot. This closes the loop: a death adds a timer, an expiring timer calls Respawn,
     * and a failed roll adds a fresh timer instead.
     */
    using System.Collections.Generic;
    using Entitas;
    using Entitas.Unity;
    using UnityEngine;
    using Gardaro;
    using BehaviorDesigner.Runtime;
    using Sigtrap.Relays;

    namespace ProjectStar
    {
        public class SpawnerRespawn : IExecuteSystem
        {
            IGroup<WorldEntity> entities;
            InputContext inputContext;

            public SpawnerRespawn(Contexts contexts)
            {
                entities = contexts.world.GetGroup(WorldMatcher.AllOf(WorldMatcher.UnitSpawner, WorldMatcher.CanRespawn));
                inputContext = contexts.input;
            }

            public void Execute()
            {
                if (inputContext.GetCurrentInputState() != InputState.World)
                    return;

                foreach (var e in entities)
                {
                    var spawner = e.unitSpawner.spawner;

                    for (int i = 0; i < spawner.spawnedObjs.Count; i++)
                    {
                        // Walks the timers from last to first so RemoveAt on the current index
                        // does not shift entries still to be visited. A timer appended after a
                        // failed roll lands beyond the current index and is not touched again this
                        // frame.
                        for (int j = spawner.spawnedObjs[i].deadTimer.Count; j > 0; j--)
                        {
                            // Timers keep counting down while the spawner is inactive, so they can
                            // go below zero; the respawn then happens on the first frame the
                            // spawner is active again.
                            e.unitSpawner.spawner.spawnedObjs[i].deadTimer[j - 1] -= Time.deltaTime;
                            
                            if (!e.isInactive)
                            {
                                if (e.unitSpawner.spawner.spawnedObjs[i].deadTimer[j - 1] <= 0)
                                {
                                    e.unitSpawner.spawner.spawnedObjs[i].deadTimer.RemoveAt(j - 1);
                                    if (!Respawn(e, e.unitSpawner.spawner.spawnedObjs[i].tableItem, spawner))
                                    {
                                        // A failed probability roll starts a full new wait: with
                                        // respawnTime 30 and probability 0.25, each 30 seconds
                                        // gives one more roll until one succeeds.
                                        e.unitSpawner.spawner.spawnedObjs[i].deadTimer.Add(spawner.respawnTime);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            bool Respawn(WorldEntity e, SpawnTableItem item, UnitSpawner spawner)
            {
                var enemyConfig = GetEnemyConfig(item);

                if (enemyConfig != null)
                {
                    // Monsters use the BaseEnemy pooled object; every other unit type uses
                    // BaseShipEnemy.
                    GameObject respawningEnemy = enemyConfig.unitType == UnitType.Monster ?
                        GameObjectManager.Instance.Spawn("BaseEnemy", true) :
                        GameObjectManager.Instance.Spawn("BaseShipEnemy", true);

                    var spawnPosition = spawner.transform.position;
                    if (spawner.spawnLocation == SpawnLocation.RADIUS)
                    {
                        spawnPosition = GetRandomPosition(spawner);
                    }
                    
                    respawningEnemy.transform.position = spawnPosition;

                    var baseEnemyBehaviour = respawningEnemy.GetComponent<BaseEnemyBehaviour>();
                    baseEnemyBehaviour.config = enemyConfig;
                    // An enemy that leaves through a scene change is only dropped from the
                    // spawner's list, with no new timer.
                    baseEnemyBehaviour.onSceneChangeEvent.AddOnce((go) => e.spawnedEnemies.value.Remove(go));
                    baseEnemyBehaviour.onDeathplosionEnd.AddOnce((go) =>
                    {
                        e.spawnedEnemies.value.Remove(go);

                        var entity = go.GetEntityLink().entity as GameEntity;
                        // Slots are matched to the dead enemy's table item by reference, and only
                        // the first matching slot gets the new timer.
                        if (entity.spawnTableItem != null)
                        {
                            for (int j = 0; j < e.unitSpawner.spawner.spawnedObjs.Count; j++)
                            {
                                var tableItem = e.unitSpawner.spawner.spawnedObjs[j].tableItem;
                                if (entity.spawnTableItem.value == tableItem)
                                {
                                    e.unitSpawner.spawner.spawnedObjs[j].deadTimer.Add(spawner.respawnTime);
                                    break;
                                }
                            }
                        }
                    });

                    float overrideLevel = 0;
                    if (spawner.levelOverrrideDataFile != null)
                        overrideLevel = spawner.levelOverrrideDataFile.levelOverride;

                    // The override factor scales the game-state level and the result is truncated:
                    // factor 1.5 at level 7 gives 10.5, stored as 10. Without an override data
                    // file the factor stays 0, so the result is 0.
                    int overrideLevelCalculated = (int)(overrideLevel * Contexts.sharedInstance.gameState.level.value);
                    
                    var unitLevel = spawner.Level;


                    var calculatedEnemyLevel = unitLevel;
                    if (!AddressableSingletonScriptableObject<GameConfig>.Instance
                            .development.disableEnemyLevelScaling)
                    {
                        // The enemy gets the larger of the spawner's level and the scaled value:
                        // spawner level 12 stays 12 against a scaled 10 and becomes 15 against a
                        // scaled 15. The development switch keeps the spawner's level as is.
                        calculatedEnemyLevel = overrideLevelCalculated > unitLevel ? overrideLevelCalculated : unitLevel;
                    }

                    if (GameplayHelper.HasMewGameFlag(MewGameFlags.RufferEnemies))
                    {
                        // The flagged setting then multiplies the level and rounds: amplifyLevel
                        // 1.2 on level 15 gives 18.
                        calculatedEnemyLevel = Mathf.RoundToInt(AddressableSingletonScriptableObject<GameConfig>
                            .Instance.mewGameSettings.amplifyLevel * calculatedEnemyLevel);
                    }
                    
                    // The spawner's own position and radius are passed here, not the chosen spawn
                    // position.
                    baseEnemyBehaviour.PopulateBaseEnemy(item, spawner.facingDirection, spawner.transform.position,
                        spawner.radius, calculatedEnemyLevel, spawner.SpawnAsNPC);

                    var curScene = spawner.gameObject.scene.name;
                    baseEnemyBehaviour.RefreshMaterial(curScene);
                    e.spawnedEnemies.value.Add(respawningEnemy);

                    // Waypoint spawners copy the entity's waypoint list into the tree's
                    // PatrolPoints; any other placement clears it.
                    if (e.spawnLocation.value == SpawnLocation.WAYPOINT)
                    {
                        var patrolPoints = (SharedGameObjectList) baseEnemyBehaviour.behaviourTree.GetVariable("PatrolPoints");
                        patrolPoints = (SharedGameObjectList) e.waypoint.value;
                        baseEnemyBehaviour.behaviourTree.SetVariableValue("PatrolPoints", patrolPoints);
                        baseEnemyBehaviour.AddWaypointComponent();

                        if (item.spawnConfig.unitType == UnitType.Ship)
                        {
                            // Ships keep twice the distance other units keep: an agent radius of 2
                            // gives 4.8 here and 2.4 below.
                            baseEnemyBehaviour.behaviourTree.SetVariableValue("MinimumDistance", item.spawnConfig.agentRadius * 2.4f);
                        }
                        else
                        {
                            baseEnemyBehaviour.behaviourTree.SetVariableValue("MinimumDistance", item.spawnConfig.agentRadius * 1.2f);
                        }
                    }
                    else
                    {
                        baseEnemyBehaviour.behaviourTree.SetVariableValue("PatrolPoints", null);
                    }
                    
                    // Spawn VFX plays only for trigger spawns that have a VFX source assigned.
                    if (spawner.spawnType == SpawnType.TRIGGER_SPAWN && spawner.spawnVFX != null)
                    {
                        var spawnVFXSource = spawner.spawnVFX;
                        var spawnPos = GameplayHelper.GetSpawnPosition(spawnVFXSource, respawningEnemy.GetEntityLink().entity as GameEntity, out Transform spawnPointInUse);
                        spawnVFXSource.Spawn(spawnPos, respawningEnemy.GetEntityLink()
                            .entity as GameEntity, spawnVFXSource.VFXSpawnPoint);
                    }

                    return true;
                }

                // False means the roll failed and nothing was spawned; Execute then queues another
                // timer.
                return false;
            }
            
        UnitConfig GetEnemyConfig(SpawnTableItem spawn)
        {
            // Random.Range on floats returns a value from 0 to 1, so a probability of 0 or less
            // never passes, and 0.3 passes about three times in ten.
            if (Random.Range(0.0f, 1.0f) < spawn.probability)
            {
                return spawn.spawnConfig;
            }

            return null;
        }
        
        Vector3 GetRandomPosition(UnitSpawner spawner)
        {
            Vector3 centerPosition = spawner.transform.position;
            // The offset lies on the XZ plane within the radius, and the height is set to 0 rather
            // than the spawner's: a spawner at (10, 5, 20) with offset (1, -2) gives (11, 0, 18).
            Vector2 randomPositionOffsetXZ = Random.insideUnitCircle * spawner.radius;
            return new Vector3(centerPosition.x + randomPositionOffsetXZ.x, 0,
                centerPosition.z + randomPositionOffsetXZ.y);
        }
    }
}

/*
 * Spawns the first wave for quest spawners that are activated and awaiting first init, leaving out
 * infinity spawners. For each such entity it clears FirstInit and Inactive, then rolls every spawn
 * table entry against its probability. A hit spawns spawnCount units, each with level scaling,
 * death callbacks and patrol setup; a miss queues a respawn timer instead. Each new unit is
 * checked against a camera-relative box and a distance limit, and units outside both are culled.
 * Grid values from GameConfig are cached and rebuilt when gridDepth changes.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Entitas.Unity;
using UnityEngine;

public class UpdateQuestMonsterSpawners : IExecuteSystem
{
    /// <summary>
    /// Clearing FirstInit in Execute removes an entity from this group, so each spawner's first
    /// wave runs once.
    /// </summary>
    private IGroup<WorldEntity> entities;
    /// <summary>
    /// Reused snapshot of the group, so entities can leave the group while the loop runs.
    /// </summary>
    private List<WorldEntity> buffer = new List<WorldEntity>();
    private Vector3 offset;

    private float gridDepth;
    private float gridSides;
    private Bounds boxBounds;

    public UpdateQuestMonsterSpawners(Contexts contexts)
    {
        gridDepth = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridDepth;
        gridSides = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSides;
        // The box is gridSides cells wide on each side, gridDepth plus gridBack cells deep, and 1
        // unit tall. For example, gridSides 3, gridSize 10, gridDepth 5 and gridBack 1 give a size
        // of (60, 1, 60).
        boxBounds = new Bounds(Vector3.zero, new Vector3(gridSides * 2 * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize, 1, (gridDepth + AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridBack) * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize));
        entities = contexts.world.GetGroup(WorldMatcher.AllOf(
        WorldMatcher.QuestSpawner, WorldMatcher.ActivateSpawner, WorldMatcher.FirstInit).NoneOf(WorldMatcher.InfinitySpawner));
        // The centre is shifted forward so the box runs from gridBack cells behind the camera to
        // gridDepth cells ahead. With gridDepth 5, gridBack 1 and gridSize 10, the z offset is (6
        // / 2 - 1) * 10 = 20, so the 60-deep box spans -10 to +50 around the camera.
        offset = new Vector3(0, 0, ((gridDepth + AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridBack) / 2 - AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridBack) * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize);
    }

    public void Execute()
    {
        if (entities.count == 0)
            return;

        entities.GetEntities(buffer);

        // The cached grid values, box, group and offset are rebuilt only when gridDepth differs
        // from the config.
        if (gridDepth != AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridDepth)
        {
            gridDepth = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridDepth;
            gridSides = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSides;
            boxBounds = new Bounds(Vector3.zero, new Vector3(gridSides * 2 * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize, 1, (gridDepth + AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridBack) * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize));
            entities = Contexts.sharedInstance.world.GetGroup(WorldMatcher.AllOf(
            WorldMatcher.QuestSpawner, WorldMatcher.ActivateSpawner, WorldMatcher.FirstInit).NoneOf(WorldMatcher.InfinitySpawner));
            offset = new Vector3(0, 0, ((gridDepth + AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridBack) / 2 - AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridBack) * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize);
        }

        for (int i = buffer.Count - 1; i >= 0; --i)
        {
            var go = buffer[i];
            var spawner = go.unitSpawner.spawner;

            // Turning off FirstInit drops this entity from the group for later frames.
            go.isFirstInit = false;
            go.isInactive = false;

            for (int j = 0; j < spawner.spawnedObjs.Count; j++)
            {
                var spawnedObjs = spawner.spawnedObjs[j];

                // The roll happens once per table entry, not once per unit: a hit spawns all
                // spawnCount units and a miss spawns none.
                UnitConfig unit = GetEnemyConfig(spawnedObjs.tableItem);

                if (unit != null)
                {
                    for (int k = 0; k < spawnedObjs.tableItem.spawnCount; k++)
                    {
                        Vector3 spawnLocation = spawner.transform.position;

                        if (spawner.spawnLocation == SpawnLocation.RADIUS)
                        {
                            //Get Random position
                            spawnLocation = GetRandomPosition(spawner);
                        }

                        // On death the unit leaves the spawned list. If its table item matches an
                        // entry by both spawn config and probability, one respawn timer is added
                        // to the first such entry.
                        Action<GameObject> onDeathAction = (spawnedObj) =>
                        {
                            go.spawnedEnemies.value.Remove(spawnedObj);

                            var gameEntity = spawnedObj.GetEntityLink().entity as GameEntity;
                            if (gameEntity != null && gameEntity.spawnTableItem != null)
                            {
                                for (int n = 0; n < go.unitSpawner.spawner.spawnedObjs.Count; n++)
                                {
                                    var tableItem = go.unitSpawner.spawner.spawnedObjs[n].tableItem;
                                    if (gameEntity.spawnTableItem.value.spawnConfig == tableItem.spawnConfig &&
                                        gameEntity.spawnTableItem.value.probability == tableItem.probability)
                                    {
                                        go.unitSpawner.spawner.spawnedObjs[n].deadTimer.Add(spawner.respawnTime);
                                        return;
                                    }
                                }
                            }
                        };

                        // Only removes the unit from the spawned list and queues no respawn timer.
                        Action<GameObject> updateSpawnCounterAction = (spawnedObj) =>
                        {
                            go.spawnedEnemies.value.Remove(spawnedObj);
                        };

                        GameObject spawnedEnemy;
                        float levelOverride = 0;

                        if (spawner.levelOverrrideDataFile != null)
                        {
                            levelOverride = spawner.levelOverrrideDataFile.levelOverride;
                        }

                        // The level from points is levelOverride times the game state level,
                        // truncated, so 0.5 × 7 = 3.5 becomes 3. With no override file it is 0.
                        int pointsLevel = (int)(levelOverride * Contexts.sharedInstance.gameState.level.value);
                        int monsterLevel = spawner.Level;

                        if (!AddressableSingletonScriptableObject<GameConfig>.Instance.development.disableEnemyLevelScaling)
                        {
                            // Takes the larger of the points level and the spawner level, so this
                            // scaling never lowers a unit's level; points 3 against spawner 5
                            // gives 5.
                            monsterLevel = pointsLevel > spawner.Level ? pointsLevel : spawner.Level;
                        }

                        // Add mew game flag increase enemy
                        if (GameplayHelper.HasMewGameFlag(MewGameFlags.RufferEnemies))
                        {
                            // The amplified level is rounded, so level 5 × 1.25 = 6.25 becomes 6.
                            monsterLevel = Mathf.RoundToInt(monsterLevel * AddressableSingletonScriptableObject<GameConfig>.Instance.mewGameSettings.amplifyLevel);
                        }

                        SpawnData data = new SpawnData();
                        data = data.AddEnemyData(unit, spawnLocation, spawner.facingDirection, monsterLevel, spawner.doNotDespawnEnemy);
                        data = data.AddSpawnerDetails(spawner.transform.position, spawner.radius, spawnedObjs.tableItem.probability);
                        data = data.AddCallBacks(onDeathAction, updateSpawnCounterAction);
                        // A spawner override duration replaces the default 0.5 passed to
                        // SpawnUnit.
                        if (go.hasSpawnerOverrideDuration)
                        {
                            spawnedEnemy = data.SpawnUnit(go.spawnerOverrideDuration.value, false);
                        }
                        else
                        {
                            spawnedEnemy = data.SpawnUnit(0.5f, false);
                        }

                        var enemy = spawnedEnemy.GetComponent<BaseEnemyBehaviour>();
                        enemy.RefreshMaterial(spawner.transform.gameObject.scene.name);

                        var pos = GameplayHelper.GetCamPosition();
                        // The culling box is recentred on the current camera position, plus
                        // offset, for every unit.
                        boxBounds.center = pos + offset;

                        Transform tran = spawner.transform;
                        // a is the point gridDepth cells ahead of the camera on z. dist is the XZ
                        // Manhattan distance from a to the spawner, so a at (0, 50) and a spawner
                        // at (10, 30) give 10 + 20 = 30.
                        Vector2 a = new Vector2(pos.x, pos.z + gridDepth * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize);
                        Vector2 b = new Vector2(tran.position.x, tran.position.z);
                        var dist = Mathf.Abs(a.x - b.x) + Mathf.Abs(a.y - b.y);
                        // A unit stays visible when its spawner is inside the box and dist is at
                        // most 1.2 times runtimeViewDistance, so a view distance of 50 allows up
                        // to 60. doNotDespawnEnemy also keeps it visible. Contains tests y as
                        // well, so the spawner must lie within 0.5 of the camera position's
                        // height.
                        if ((boxBounds.Contains(spawner.transform.position) && dist <= AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.runtimeViewDistance * 1.2f) || spawner.doNotDespawnEnemy)
                        {
                            ActiveQuestSpawners.instance.AddPrevActive(go);
                            if (spawner.questSpawnVFX != null)
                            {
                                var spawnVFX = spawner.questSpawnVFX;
                                Transform spawnpoint;
                                Vector3 spawnPosition = GameplayHelper.GetSpawnPosition(spawnVFX, spawnedEnemy.GetSpecificEntity<GameEntity>(), out spawnpoint);
                                spawnVFX.Spawn(spawnPosition, spawnedEnemy.GetSpecificEntity<GameEntity>(), spawnVFX.VFXSpawnPoint);
                            }
                        }
                        else
                        {
                            // Out-of-range units are culled with their visuals hidden, and the
                            // spawner is removed from the active set.
                            enemy.ActivateCulledMode();
                            enemy.EnableVisuals(false);
                            ActiveQuestSpawners.instance.RemoveActiveSpawners(go);
                        }

                        go.spawnedEnemies.value.Add(spawnedEnemy);

                        // This uses the entity's spawnLocation component, while the position
                        // choice above used the spawner's own field.
                        if (go.spawnLocation.value == SpawnLocation.WAYPOINT)
                        {
                            var patrolPointsSharedVariable = (BehaviorDesigner.Runtime.SharedGameObjectList)enemy.behaviourTree.GetVariable("PatrolPoints");
                            patrolPointsSharedVariable = (BehaviorDesigner.Runtime.SharedGameObjectList)go.waypoint.value;
                            enemy.behaviourTree.SetVariableValue("PatrolPoints", patrolPointsSharedVariable);
                            enemy.AddWaypointComponent();
                            Behaviour waypointPatrol = enemy.behaviourTree;

                            // MinimumDistance is the agent radius times 2.4 for ships and times
                            // 1.2 for other units, so a radius of 2 gives 4.8 or 2.4.
                            if (unit.unitType == UnitType.Ship)
                            {
                                ((BehaviorDesigner.Runtime.Behavior)waypointPatrol).SetVariableValue("MinimumDistance", unit.agentRadius * 2.4f);
                            }
                            else
                            {
                                ((BehaviorDesigner.Runtime.Behavior)waypointPatrol).SetVariableValue("MinimumDistance", unit.agentRadius * 1.2f);
                            }
                        }
                        else
                        {
                            // Non-waypoint units get their PatrolPoints cleared to null.
                            Behaviour waypointPatrol = enemy.behaviourTree;
                            ((BehaviorDesigner.Runtime.Behavior)waypointPatrol).SetVariableValue("PatrolPoints", (object)null);
                        }
                    }
                }
                else
                {
                    // A failed roll queues one respawn timer for this entry instead of spawning.
                    spawnedObjs.deadTimer.Add(spawner.respawnTime);
                }

                spawner.spawnedObjs[j] = spawnedObjs;
            }
            // Runs once per spawner after all its entries, with the whole spawned list, even when
            // no roll hit, provided a handler is set.
            go.spawnerCallback.OnSpawnComplete?.Dispatch(go.spawnedEnemies.value);
        }
    }

    /// <summary>
    /// Gives a uniform random point in a disc of spawner.radius around the spawner on XZ; y is set
    /// to 0, not the spawner's height.
    /// </summary>
    Vector3 GetRandomPosition(UnitSpawner spawner)
    {
        Vector3 center = spawner.transform.position;
        Vector2 offset = UnityEngine.Random.insideUnitCircle * spawner.radius;
        return new Vector3(center.x + offset.x, 0, center.z + offset.y);
    }

    /// <summary>
    /// Random.Range(0, 1) draws from [0, 1], so a probability of 0.3 hits about 30% of the time, 0
    /// never hits, and 1 almost always hits.
    /// </summary>
    UnitConfig GetEnemyConfig(SpawnTableItem spawn)
    {
        if(UnityEngine.Random.Range(0.0f, 1.0f) < spawn.probability)
        {
            return spawn.spawnConfig;
        }

        return null;
    }
}

/*
 * Tracks which quest spawners are near the player between refreshes and switches their enemies
 * between culled and awake. The sets only keep their meaning when calls come in this order:
 * ClearActive first, then AddActiveSpawners or AddPrevActive for each spawner in range, then
 * RefreshActiveSpawners. That refresh culls previously active spawners whose enemies are calm and
 * outside a box around the camera. It then wakes newly active spawners and folds the current set
 * into the previous one. All state lives in one lazily created instance reached through the static
 * instance property.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Entitas.Unity;

public class ActiveQuestSpawners
{
    private static ActiveQuestSpawners _instance;
    /// <summary>
    /// Last coordinate accepted by UpdateReferenceGrid; because it starts at Vector3.up, a first
    /// call with any other value reports a change.
    /// </summary>
    public Vector3 referenceGrid { get; private set; } 
    public static ActiveQuestSpawners instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ActiveQuestSpawners();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Spawners active at the last refresh; AddActiveSpawners removes the ones still in range, so
    /// what remains at refresh time are the candidates for culling.
    /// </summary>
    HashSet<WorldEntity> prevActiveSpawners = new HashSet<WorldEntity>();
    /// <summary>
    /// RefreshActiveSpawners never clears this set, so ClearActive must run before each round or
    /// stale entries flow back into prevActiveSpawners.
    /// </summary>
    HashSet<WorldEntity> currentActiveSpawners = new HashSet<WorldEntity>();
    /// <summary>
    /// Spawners that became active this round; RefreshActiveSpawners wakes their enemies and then
    /// empties the set.
    /// </summary>
    HashSet<WorldEntity> ToActivateSpawners = new HashSet<WorldEntity>();

    private float gridSides;
    private float gridDepth;
    private float gridBack;
    private Bounds boxBounds;
    private Vector3 offset;

    /// <summary>
    /// Reads GameConfig, so the config asset must be loaded before instance is first read.
    /// </summary>
    private ActiveQuestSpawners() 
    {
        referenceGrid = Vector3.up;

        // The box spans gridSides cells either side and gridDepth plus gridBack cells deep; with
        // sides 3, depth 4, back 2 and size 10 it is 60 by 60.
        boxBounds = new Bounds(
            Vector3.zero,
            new Vector3(
                (AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSides * 2) * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize,
                1,
                (AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridDepth + AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridBack) * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize
            )
        );
        // Moves the box centre forward so it reaches gridDepth cells ahead and gridBack cells
        // behind: the same numbers give a z offset of (3 - 2) * 10 = 10, so the box spans -20 to
        // 40.
        offset = new Vector3(
            0,
            0,
            ((AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridDepth + AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridBack) / 2.0f - AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridBack) * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize
            );
    }

    public bool UpdateReferenceGrid(Vector3 coords)
    {
        if (!coords.Equals(referenceGrid))
        {
            referenceGrid = coords;
            return true;
        }
            
        return false;
    }

    public void ClearActive()
    {

        currentActiveSpawners.Clear();
    }

    public void ClearPrevSpawners()
    {
        prevActiveSpawners.Clear();
    }

    public void ClearAll()
    {
        currentActiveSpawners.Clear();
        prevActiveSpawners.Clear();
        ToActivateSpawners.Clear();
    }

    /// <summary>
    /// Removes the entity only from the previous set, so it escapes culling this round without
    /// being queued for activation.
    /// </summary>
    public void RemoveActiveSpawners(WorldEntity entity)
    {
        if (prevActiveSpawners.Contains(entity))
        {
            prevActiveSpawners.Remove(entity);
        }
    }

    /// <summary>
    /// Keeps the entity in the previous set so the next refresh checks it for culling. It is also
    /// marked current, so the end of the refresh puts it back in that set even if it was culled.
    /// </summary>
    public void AddPrevActive(WorldEntity entity)
    {
        if(!prevActiveSpawners.Contains(entity))
        {
            prevActiveSpawners.Add(entity);
        }

        currentActiveSpawners.Add(entity);
    }

    /// <summary>
    /// A spawner already in the previous set is taken out so it is not culled; one not seen before
    /// is queued for activation. Either way it joins the current set.
    /// </summary>
    public void AddActiveSpawners(WorldEntity entity)
    {
        if (prevActiveSpawners.Contains(entity))
        {
            prevActiveSpawners.Remove(entity);
        }
        else
        {
            ToActivateSpawners.Add(entity);
        }

        currentActiveSpawners.Add(entity);
    }

    /// <summary>
    /// Works in three passes: cull stale spawners, wake newly queued ones, then restore visuals on
    /// stale ones left standing. Afterwards it empties the queue and merges the current set into
    /// the previous one.
    /// </summary>
    public virtual void RefreshActiveSpawners()
    {
       //Activate Behaviour Here
        var currentInputState = Contexts.sharedInstance.input.GetCurrentInputState();

        // Culling is skipped while a cutscene owner is set, so stale spawners keep their enemies
        // as they are.
        if (Contexts.sharedInstance.game.cutsceneOwner.value == null)
        {
            // Counting down by index lets the loop remove the spawner it is looking at without
            // holding an enumerator over the set.
            for (int i = prevActiveSpawners.Count; i > 0; i--)
            {
                WorldEntity quest = prevActiveSpawners.ElementAt(i - 1);

                // Spawners flagged doNotDespawnEnemy are never culled and stay in the previous
                // set.
                if (quest.unitSpawner.spawner.doNotDespawnEnemy)
                {
                    continue;
                }
                else
                {
                    // Culls only when no enemy is fighting and none is inside the camera box.
                    // Non-NPC enemies then enter culled mode, every enemy is hidden, and the
                    // spawner leaves the previous set.
                    if (CheckNonAggro(quest))
                    {
                        foreach (var enemy in quest.spawnedEnemies.value)
                        {
                            var npcEntity = enemy.GetEntityLink().entity as GameEntity;
                            if (npcEntity.isNPC == false)
                            {
                                npcEntity.baseEnemyBehaviour.value.ActivateCulledMode();
                            }
                            npcEntity.baseEnemyBehaviour.value.EnableVisuals(false);
                        }
                        prevActiveSpawners.Remove(quest);
                    }
                }
            }
        }

        foreach (var quest in ToActivateSpawners)
        {
            foreach (var enemy in quest.spawnedEnemies.value)
            {
                var npcEntity = enemy.GetEntityLink().entity as GameEntity;

                // Culled enemies get their behaviour tree type reinitialised before they are shown
                // again.
                if (npcEntity.isCulled)
                {
                    npcEntity.baseEnemyBehaviour.value.InitializeBehaviorTreeType();
                }

                // Outside the World input state, non-NPC enemies are held still: the behaviour
                // tree is disabled and navigation is pointed at their own position.
                if (currentInputState != InputState.World)
                {
                    if (npcEntity.hasBehaviourTree && npcEntity.isNPC == false)
                    {
                        npcEntity.behaviourTree.value.enabled = false;
                    }

                    if (npcEntity.hasNavMeshAgent && npcEntity.navMeshAgent.value.enabled && npcEntity.isNPC == false)
                    {
                        // Ships steer through agentDestination rather than through SetDestination
                        // on the agent.
                        if (npcEntity.isShip)
                        {
                            npcEntity.agentDestination.value = npcEntity.transform.value.position;
                        }
                        else
                        {
                            npcEntity.navMeshAgent.value.SetDestination(npcEntity.transform.value.position);
                        }
                    }

                    
                }
                else if (!npcEntity.baseEnemyBehaviour.value.otherBehaviour.isSpawned)
                {
                    // Enemies not yet spawned are warped to the spawner, or to a random point
                    // inside its radius for RADIUS spawners.
                    UnitSpawner spawner = quest.unitSpawner.spawner;
                    Vector3 position = spawner.transform.position;
                    if (spawner.spawnLocation == SpawnLocation.RADIUS)
                    {
                        position = GetRandomPosition(spawner);
                    }
                    npcEntity.navMeshAgent.value.Warp(position);
                }

                npcEntity.baseEnemyBehaviour.value.EnableVisuals(true);

                // The spawn effect plays for each enemy, but only when the spawner has one
                // assigned.
                if (quest.unitSpawner.spawner.questSpawnVFX != null)
                {
                    var spawnVFX = quest.unitSpawner.spawner.questSpawnVFX;
                    var spawnPos = GameplayHelper.GetSpawnPosition(spawnVFX, npcEntity, out var spawnTransform);
                    spawnVFX.Spawn(spawnPos, npcEntity, spawnVFX.VFXSpawnPoint);
                }
                    
            }
        }

        // Stale spawners that survived culling get their visuals back.
        foreach (var quest in prevActiveSpawners)
        {
            foreach (var enemy in quest.spawnedEnemies.value)
            {
                var npcEntity = enemy.GetEntityLink().entity as GameEntity;
                // Stops at the first enemy whose visuals are not culled and skips the rest of that
                // spawner's list.
                if (npcEntity.isCulledVisuals == false)
                    break;

                if (npcEntity.isCulled)
                {
                    npcEntity.baseEnemyBehaviour.value.InitializeBehaviorTreeType();
                }
                
                npcEntity.baseEnemyBehaviour.value.EnableVisuals(true);
            }
        }

        ToActivateSpawners.Clear();

        foreach (var entity in currentActiveSpawners)
        {
            prevActiveSpawners.Add(entity);
        }
    }



    /// <summary>
    /// Puts every enemy of the current spawners into culled mode and empties the previous set; the
    /// current and queued sets are left as they are.
    /// </summary>
    public void DeactivateAll()//Deactivate Behaviour Here
    {
        foreach (var quest in currentActiveSpawners)
        {
            foreach (var enemy in quest.spawnedEnemies.value)
            {
                 enemy.gameObject.GetComponent<BaseEnemyBehaviour>().ActivateCulledMode();
            }
        }
        prevActiveSpawners.Clear();
    }

    /// <summary>
    /// Returns false as soon as one enemy is in combat or inside the box around the camera, and
    /// true otherwise, including for an empty list.
    /// </summary>
    bool CheckNonAggro(WorldEntity e)
    {
        foreach(var x in e.spawnedEnemies.value)
        {
            var entity = x.GetEntityLink().entity as GameEntity;

            if (entity.isInCombatMode)
            {
                return false;
            }

            var referencePoint = GameplayHelper.GetCamPosition();

            var depth = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridDepth;
            var sides = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSides;
            var back = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridBack;
            
            var boundZ = (depth + back) * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize;

            var position = entity.transform.value.position;
            
            // The box's front edge lies gridDepth cells ahead of the camera along world z.
            Vector2 boxPoint = new Vector2(referencePoint.x, referencePoint.z + depth * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize);
            Vector2 point = new Vector2(position.x, position.z);
            var x_difference = Mathf.Abs(point.x - boxPoint.x);
            var y_difference = point.y - boxPoint.y;
            // Inside means z runs from camera z minus gridBack cells to camera z plus gridDepth
            // cells, and x lies within gridSides cells. With depth 4, back 2, sides 3, size 10 and
            // the camera at the origin, an enemy at x 10, z 50 gives y_difference 10, which is
            // outside.
            if((y_difference >= -boundZ && y_difference <= 0 &&
                x_difference <= sides * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Picks a uniform point within the spawner radius on the XZ plane; y is fixed at 0 rather than
    /// the spawner's height.
    /// </summary>
    Vector3 GetRandomPosition(UnitSpawner spawner)
    {
        var center = spawner.transform.position;
        var pos = UnityEngine.Random.insideUnitCircle * spawner.radius;
        return new Vector3(center.x + pos.x, 0, center.z + pos.y);
    }
}

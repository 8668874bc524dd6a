/*
 * Tracks which spawner world entities count as active near a reference grid cell by comparing each
 * pass with the one before. The code needs this order on each pass: ClearActive, then
 * AddActiveSpawners for every spawner found, then RefreshActiveSpawners. The refresh flags
 * spawners that are new this pass as active. It deactivates spawners that dropped out, but only
 * once none of their enemies is in combat or inside the camera-relative box. It then merges the
 * current set into the previous one. SceneChangeCommand and DeactivateAll act on the current set
 * when a scene is left.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas.Unity;
using UnityEngine;

public class ActiveSpawners
{
    /// <summary>
    /// Sized gridSides*2*gridSize wide, 1 high and (gridDepth+gridBack)*gridSize deep, centred on
    /// the origin.
    /// </summary>
    Bounds boxBounds;
    /// <summary>
    /// Pushes the box centre along z by ((gridDepth+gridBack)/2 - gridBack)*gridSize; with depth 6,
    /// back 2 and size 10 that is (8/2-2)*10 = 20.
    /// </summary>
    Vector3 offset;
    /// <summary>
    /// Last coordinate accepted by UpdateReferenceGrid. Vector3.up is the reset marker, so after a
    /// reset any coordinate other than (0,1,0) counts as a change.
    /// </summary>
    public Vector3 referenceGrid { get; private set; }

    /// <summary>
    /// Spawners active after the last refresh. During a pass AddActiveSpawners removes each one
    /// seen again, so at refresh time the ones left are those that dropped out.
    /// </summary>
    private HashSet<WorldEntity> prevActiveSpawners = new HashSet<WorldEntity>();
    private HashSet<WorldEntity> currentActiveSpawners = new HashSet<WorldEntity>();
    /// <summary>
    /// Spawners seen this pass that were not in the previous set; RefreshActiveSpawners flags them
    /// active and then empties this set.
    /// </summary>
    private HashSet<WorldEntity> ToActivateSpawners = new HashSet<WorldEntity>();

    public ActiveSpawners()
    {
        ResetReferenceGrid();
        boxBounds = new Bounds(Vector3.zero, new Vector3(AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSides * 2 * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize, 1, (AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridDepth + AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridBack) * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize));
        offset = new Vector3(0, 0, ((AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridDepth + AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridBack) / 2 - AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridBack) * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize);
    }

    public void ResetReferenceGrid()
    {
        referenceGrid = Vector3.up;
    }

    /// <summary>
    /// Stores the coordinate and returns true only when it differs from the stored one.
    /// Vector3.Equals compares the components exactly.
    /// </summary>
    public bool UpdateReferenceGrid(Vector3 coords)
    {
        if (!coords.Equals(referenceGrid))
        {
            referenceGrid = coords;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only the current set is cleared; the previous set is kept so the next pass can be compared
    /// against it.
    /// </summary>
    public void ClearActive()
    {
        currentActiveSpawners.Clear();
    }

    public void ClearAll()
    {
        currentActiveSpawners.Clear();
        prevActiveSpawners.Clear();
        ToActivateSpawners.Clear();
    }

    /// <summary>
    /// Adding the same entity twice does no harm, because all three collections are hash sets.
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

    public void RefreshActiveSpawners()
    {
        // Counts down and fetches each entity by position, so entities can be removed inside the
        // loop; a foreach over the set would not allow that. ElementAt walks the set each time.
        for (int i = prevActiveSpawners.Count; i > 0; i--)
        {
            WorldEntity entity = prevActiveSpawners.ElementAt(i - 1);
            // A spawner that fails this test stays in the previous set even if it is not re-added,
            // so it is checked again on every later refresh.
            if (entity.unitSpawner.spawner.doNotDespawnEnemy == false && CheckNonAggro(entity) == true)
            {
                entity.isActivateSpawner = false;
                entity.isToDeactivate = true;
                entity.isInactive = true;
                prevActiveSpawners.Remove(entity);
            }
        }

        foreach (WorldEntity item in ToActivateSpawners)
        {
            item.isActivateSpawner = true;
            item.isToDeactivate = false;
            item.isInactive = false;
        }

        ToActivateSpawners.Clear();

        // After this loop the previous set holds the spawners still waiting to despawn plus
        // everything seen this pass.
        foreach (WorldEntity entity in currentActiveSpawners)
        {
            prevActiveSpawners.Add(entity);
        }
    }

    /// <summary>
    /// Resets the grid so the next UpdateReferenceGrid reports a change, then quiets every enemy
    /// spawned by the current spawners.
    /// </summary>
    public void SceneChangeCommand()
    {
        ResetReferenceGrid();

        foreach (var e in currentActiveSpawners)
        {
            foreach (var go in e.spawnedEnemies.value)
            {
                GameEntity ge = go.GetEntityLink().entity as GameEntity;

                // reset spawnedEnemy so that gameobject destroy/disable will not send callbacks
                ge.isEnemy = false;

                // disable nav agent
                if (ge.hasNavMeshAgent)
                {
                    ge.navMeshAgent.value.enabled = false;
                }

                if (!ge.isShip)
                {
                    ge.animator.value.SetBool(AnimatorHash.IsRunning, false);
                }
            }
        }
    }

    /// <summary>
    /// Flags every current spawner inactive and empties the previous set so the next refresh does
    /// not reconsider them. The current set and the to-activate set are left as they are.
    /// </summary>
    public void DeactivateAll()
    {
        foreach (WorldEntity entity in currentActiveSpawners)
        {
            entity.isActivateSpawner = false;
            entity.isToDeactivate = true;
            entity.isInactive = true;
        }

        prevActiveSpawners.Clear();
    }

    /// <summary>
    /// Returns true only when every spawned enemy is out of combat and outside the region in front
    /// of the camera; an empty enemy list gives true. An enemy with no GameEntity link gives false,
    /// which keeps the spawner alive.
    /// </summary>
    private bool CheckNonAggro(WorldEntity e)
    {
        foreach (var go in e.spawnedEnemies.value)
        {
            GameEntity ge = go.GetEntityLink().entity as GameEntity;

            if (ge == null)
            {
                Debug.LogError("is null");
                return false;
            }

            if (ge.isInCombatMode == true)
            {
                return false;
            }

            Vector3 enemyPos = ge.transform.value.position;
            Vector3 camPos = GameplayHelper.GetCamPosition();

            float depth = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridDepth;
            float sides = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSides;

            float totalGrids = (depth + AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridBack) * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize;

            // The player point is the camera pushed gridDepth*gridSize forward in z. Example:
            // depth 6, back 2, size 10, sides 3, camera at x 0 and z 0 gives a player point of (0,
            // 60). An enemy at (25, 10) has diffY -50, inside [-80, 0], and diffX 25, which is not
            // over 30, so the method returns false.
            Vector2 player = new Vector2(camPos.x, camPos.z + (depth * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize));
            Vector2 enemy = new Vector2(enemyPos.x, enemyPos.z);

            float diffX = Mathf.Abs(enemy.x - player.x);
            float diffY = enemy.y - player.y;

            if (diffY >= -totalGrids && diffY <= 0)
            {
                if (diffX <= sides * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize)
                {
                    return false;
                }
            }
        }
        return true;
    }
}

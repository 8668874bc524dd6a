/*
 * Keeps the active sets of enemy and quest spawners in step with the camera. The camera position
 * is turned into a grid cell of gridSize units. When that cell changes, or gridDepth changes in
 * the config, it runs a physics box query on the unitSpawners layer around the cell. Hits are
 * filtered by Manhattan distance from a point ahead of the camera, and the results rebuild
 * ActiveSpawners and the shared ActiveQuestSpawners instance. A despawn-scene command deactivates
 * and clears both sets, and a pending scene change holds off updates until its outro starts.
 * Initialize must run before Execute because it creates the spawners set.
 */
using Entitas;
using UnityEngine;
using Entitas.Unity;
using UnityEngine.UI;
using BehaviorDesigner.Runtime;
using Gardaro;

public class InitActiveSpawner : IInitializeSystem, IExecuteSystem {
    Contexts contexts;
    ActiveSpawners spawners;
    ActiveQuestSpawners questSpawners;

    Vector3 offset;
    float gridDepth;
    float gridSides;
    bool forceUpdate;

    /// <summary>
    /// Fixed buffer: the overlap query writes at most 250 hits and silently drops any beyond that.
    /// </summary>
    Collider[] colliders = new Collider[250];

    public InitActiveSpawner(Contexts _contexts) {
        this.contexts = _contexts;
    }

    public void Initialize() {
        spawners = new ActiveSpawners();
        GameplayHelper.CalculateNewDepth();
        gridDepth = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridDepth;
        gridSides = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSides;
        // The z offset is ((gridDepth + gridBack) / 2 - gridBack) * gridSize. With depth 6, back 2
        // and size 10 that is 20. Together with a z half extent of 40, the box reaches 2 cells
        // behind the cell origin and 6 ahead.
        offset = new Vector3(0, 0, ((gridDepth + AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridBack) / 2 - AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridBack) * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize);
    }

    public void Execute() {
        // On a despawn-scene command both sets are cleared and the grid query is skipped for this
        // frame.
        if(Contexts.sharedInstance.world.isDespawnSceneCommand) {
            spawners.DeactivateAll();
            spawners.ClearAll();
            ActiveQuestSpawners.instance.ClearAll();
            return;
        }

        // When the owner is mid-transition before TransitOutroStart, or there is no owner, updates
        // stop. The only work done is re-running SceneChangeCommand, and only if the scene is
        // re-initialised. An owner with no status, or one at TransitOutroStart, falls through to
        // the normal update.
        if(Contexts.sharedInstance.framework.hasChangeSceneCommand) {
            var target = Contexts.sharedInstance.framework.sceneCommandOwnerEntity;
            if (target != null) {
                if (target.hasSceneChangeStatus && target.sceneChangeStatus.status != SceneChangeStatus.TransitOutroStart) {
                    if(Contexts.sharedInstance.framework.changeSceneCommand.info.IsSceneReInitialized())
                        spawners.SceneChangeCommand();
                    return;
                }
            } else {
                if(Contexts.sharedInstance.framework.changeSceneCommand.info.IsSceneReInitialized())
                    spawners.SceneChangeCommand();
                return;
            }
        }

        float depth = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridDepth;
        // A config change to gridDepth forces a rebuild even without camera movement; gridSides is
        // only re-read here.
        if(gridDepth != depth) {
            forceUpdate = true;
            gridDepth = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridDepth;
            gridSides = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSides;
        }

        Vector3 pos = GameplayHelper.GetCamPosition();
        // UpdateReferenceGrid is the left operand, so it always runs and records the new cell even
        // when forceUpdate alone triggers the query.
        if(spawners.UpdateReferenceGrid(currentGrid(pos)) || forceUpdate) {
            forceUpdate = false;
            // The x half extent is gridSides * gridSize, so the box spans gridSides cells on each
            // side of the cell origin.
            int collidersCount = Physics.OverlapBoxNonAlloc(
                    spawners.referenceGrid * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize + offset,
                    new Vector3(gridSides * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize, 1, (gridDepth + AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridBack) * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize * 0.5f),
                    colliders,
                    Quaternion.identity,
                    Constants.LayerMask.unitSpawners,
                    QueryTriggerInteraction.Collide);
                    
            // Both sets are emptied before re-adding, so spawners no longer in range drop out when
            // Refresh runs.
            spawners.ClearActive();
            ActiveQuestSpawners.instance.ClearActive();
            for (int i = 0; i < collidersCount; i++) {
                if(colliders[i].CompareTag("Enemy")) {
                    var item = colliders[i].transform;
                    // Distance is measured from a point gridDepth cells ahead of the camera, using
                    // |dx| + |dz|. Example: camera at (0, 0), depth 6, size 10 gives (0, 60). A
                    // spawner at (30, 40) scores 30 + 20 = 50 against runtimeViewDistance.
                    Vector2 posA = new Vector2(pos.x, pos.z + gridDepth * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize);
                    Vector2 posB = new Vector2(item.position.x, item.position.z);
                    if ((Mathf.Abs(posA.x - posB.x) + Mathf.Abs(posA.y - posB.y)) <= AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.runtimeViewDistance)
                    {
                    var entity = (colliders[i].gameObject.GetEntityLink().entity as WorldEntity);
                    // Trigger spawners are added only while not inactive; other enemy spawners are
                    // added whatever their inactive flag says.
                    if(entity.spawnType.value == SpawnType.TRIGGER_SPAWN) {
                        if(!entity.isInactive) {
                            spawners.AddActiveSpawners(entity);
                        }
                    } else {
                        spawners.AddActiveSpawners(entity);
                    }
                }
                } else if (colliders[i].CompareTag("QuestSpawn")) {
                    var item = colliders[i].transform;
                    Vector2 posA = new Vector2(pos.x, pos.z + gridDepth * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize);
                    Vector2 posB = new Vector2(item.position.x, item.position.z);
                    if ((Mathf.Abs(posA.x - posB.x) + Mathf.Abs(posA.y - posB.y)) <= AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.runtimeViewDistance)
                    {
                        var entity = (colliders[i].gameObject.GetEntityLink().entity as WorldEntity);
                        if (!entity.isInactive)
                        {
                            ActiveQuestSpawners.instance.AddActiveSpawners(entity);
                        }
                    }
                }
            }

            if(!Contexts.sharedInstance.world.isDespawnSceneCommand) {
                spawners.RefreshActiveSpawners();
                ActiveQuestSpawners.instance.RefreshActiveSpawners();
            }
        }
    }

    /// <summary>
    /// Floor division keeps negative positions in the right cell: with gridSize 10, x = -5 gives
    /// cell -1 and x = 25 gives cell 2.
    /// </summary>
    Vector3 currentGrid(Vector3 camPosition) {
        int x = Mathf.FloorToInt(camPosition.x / AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize);
        int z = Mathf.FloorToInt(camPosition.z / AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSize);
        return new Vector3(x, 0, z);
    }
}

/*
 * A spawner whose prefab is the trap template's game object. Each spawned instance is handed this
 * spawner's movement, rotation and damage info and then started.
 */
using UnityEngine;

public class TrapSpawner : GenericSpawner
{
    // Fields
    public BaseTrapBehaviour trapTemplate;
    public TrapMovementInfo moveInfo;
    public TrapRotationInfo rotInfo;
    public TrapDMGInfo dmgInfo;

    public override GameObject GetTargetSpawnPrefab()
    {
        return trapTemplate.gameObject;
    }

    protected override string GetTargetSpawnPrefabName()
    {
        return trapTemplate.name;
    }

    /// <summary>
    /// Spawned objects without a BaseTrapBehaviour are left untouched. The info is assigned before
    /// StartTrap so the trap starts with these settings.
    /// </summary>
    protected override void InitSpawnInfo(GameObject spawnedGO)
    {
        var newTrap = spawnedGO.GetComponent<BaseTrapBehaviour>();
        if (newTrap)
        {
            newTrap.moveInfo = moveInfo;
            newTrap.rotInfo = rotInfo;
            newTrap.dmgInfo = dmgInfo;
            
            newTrap.StartTrap();
        }
    }
}

/*
 * A spawner subtype that names its prefab after the destructible template and hands hp and
 * lootTable to the spawned DestructibleBehaviour. With no template it returns an empty name, so
 * GenericSpawner spawns nothing.
 */
using ProjectStar;
using Sigtrap.Relays;
using UnityEngine;

public class DestructibleSpawner : GenericSpawner
{
    public int hp = 1;
    public LootTable lootTable; // Loot to drop on destroy
    public DestructibleBehaviour destructibleTemplate;

    protected override string GetTargetSpawnPrefabName()
    {
        if (destructibleTemplate != null)
        {
            return destructibleTemplate.name;
        }

        return string.Empty;
    }

    protected override void InitSpawnInfo(GameObject spawnedGO)
    {
        var data = spawnedGO.GetComponent<DestructibleBehaviour>();
        // Expects the spawned prefab to carry a DestructibleBehaviour.
        data.PopulateData(hp, lootTable);
    }

    public override GameObject GetTargetSpawnPrefab()
    {
        return destructibleTemplate.gameObject;
    }
}

/*
 * A spawner subtype that names its prefab after the collectible template and copies value into the
 * spawned CollectibleBase. With no template it returns an empty name, so GenericSpawner spawns
 * nothing.
 */
using ProjectStar;
using UnityEngine;

public class CollectibleSpawner : GenericSpawner
{
    public int value = 0;
    public CollectibleBase collectibleTemplate;

    protected override void InitSpawnInfo(GameObject spawnedGO)
    {
        // Expects the spawned prefab to carry a CollectibleBase.
        var data = spawnedGO.GetComponent<CollectibleBase>();

        data.value = value;
    }

    protected override string GetTargetSpawnPrefabName()
    {
        if (collectibleTemplate != null)
        {
            return collectibleTemplate.name;
        }

        return string.Empty;
    }

    public override GameObject GetTargetSpawnPrefab()
    {
        return collectibleTemplate.gameObject;
    }
}

/*
 * Serializable wrapper around one UnitSpawner, so that batches can list spawners.
 */
using UnityEngine;

[System.Serializable]
public class TavernTalesSpawnerData
{
    public UnitSpawner spawner;

    public TavernTalesSpawnerData (UnitSpawner spawner)
    {
        this.spawner = spawner;
    }
}

/*
 * Treats every active unit spawner whose spawnedEnemies list is empty as cleared. It fires
 * OnWaveClear, adds quest spawners that may not respawn to the save's cleared-spawner data,
 * retires spawners whose type is not REGULAR or TRIGGER_SPAWN, and grants the wave-clear key if it
 * is not held yet. A REGULAR or TRIGGER_SPAWN spawner stays in the group, so OnWaveClear fires
 * again on every frame its list stays empty.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class CheckMonsterSpawnerCleared: IExecuteSystem {
    IGroup<WorldEntity> entities;
    List<WorldEntity> buffer;
    
    public CheckMonsterSpawnerCleared(Contexts contexts)
    {
        buffer = new List<WorldEntity>();
        entities = contexts.world.GetGroup(
            WorldMatcher.AllOf(WorldMatcher.UnitSpawner)
                .NoneOf(WorldMatcher.Inactive)
        );
    }
    
    public void Execute()
    {
        // The group is copied first because setting isInactive below removes entities from the
        // group while the loop is running.
        entities.GetEntities(buffer);
        if(Contexts.sharedInstance.world.isDespawnSceneCommand)
            return;
        foreach (WorldEntity e in buffer)
        {
            var script = e.unitSpawner.spawner;
            bool isClear = e.spawnedEnemies.value.Count == 0;
            if (isClear)
            {
                e.spawnerCallback.OnWaveClear?.Dispatch();
                if (e.isQuestSpawner && !e.unitSpawner.spawner.allowQuestSpawnerRespawn) {
                    SaveGameClearedSpawnerData.currSaveFileInstance.Add(script);
                }
                
                // Setting isInactive drops these spawners out of the group, so for them the clear
                // is handled only once.
                if (script.spawnType != SpawnType.REGULAR && script.spawnType != SpawnType.TRIGGER_SPAWN)
                {
                    e.isActivateSpawner = false;
                    e.isInactive = true;
                }
                
                if (e.hasWaveClearGiveKey) {
                    bool doesKeyExistsInDict = SaveGameKeyData.currSaveFileInstance.ContainsKey(e.waveClearGiveKey.value);
                    // The key is added only if it is missing, so repeated clears never grant it
                    // twice.
                    if (!doesKeyExistsInDict) {
                        SaveGameKeyData.currSaveFileInstance.AddKey(e.waveClearGiveKey.value);
                    }
                }
            }
        }
    }
}

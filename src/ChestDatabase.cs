/*
 * Stores, for each dungeon scene, the list of ChestID assets placed in it, alongside the keyed
 * entry table that the base database provides. GetChestDungeonCollection returns the scene's list,
 * or null when the scene has no entry, so callers must check for null. ChestID assets are keyed by
 * their Guid, and any other asset falls back to the base key name.
 */
using System;
using System.Collections.Generic;
using ProjectStar;
using UnityEngine;
using UnityEngine.AddressableAssets;

public class ChestDatabase : DatabaseBase<ChestDatabase, ChestID>
{
    public ChestDungeonDict chestDungeonTable = new();

    private readonly ActualChestData actualChestData = new();

    [Serializable]
    public class ChestDungeonDict : UnitySerializedDictionary<SceneData, ChestDungeonCollection> { }

    [Serializable]
    public class ChestDungeonCollection
    {
        public List<ChestID> collections = new();
    }

    [Serializable]
    public class ActualChestData : UnitySerializedDictionary<string, ChestID> { }

    public ChestDungeonCollection GetChestDungeonCollection(SceneData sceneData)
    {
        if (chestDungeonTable.TryGetValue(sceneData, out ChestDungeonCollection chestDungeonCollection))
            return chestDungeonCollection;
        
        return null;
    }

    protected override string GetKeyName(UnityEngine.Object targetAsset)
    {
        if (targetAsset is ChestID chestID)
            return chestID.Guid;
        return base.GetKeyName(targetAsset);
    }
}

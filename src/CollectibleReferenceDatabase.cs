/*
 * Holds two lookups filled by hand: collectible type to prefab, and prefab back to type. Nothing
 * here keeps them in step, so every edit must update both.
 */
using System;
using UnityEngine;
using UnityEngine.AddressableAssets;
using static AddressableSingletonScriptableObject<CollectibleReferenceDatabase>;

[Serializable]
public class CollectibleReferenceDatabase : AddressableSingletonScriptableObject<CollectibleReferenceDatabase>
{
    [Serializable]
    public class CollectibleDict : UnitySerializedDictionary<CollectibleType, GameObject> { }
    public CollectibleDict dictionary = new CollectibleDict();

    [Serializable]
    public class CollectibleTypeDict : UnitySerializedDictionary<GameObject, CollectibleType> { }
    public CollectibleTypeDict typeDictionary = new CollectibleTypeDict();
}

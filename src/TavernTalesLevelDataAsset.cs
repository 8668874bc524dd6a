/*
 * Asset wrapper that lets level settings be shared by reference instead of stored inline.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;

public class TavernTalesLevelDataAsset : ScriptableObject
{
    public TavernTalesLevelData data;
}

/*
 * Spawns a collectible by pool identifier, refreshes its skin when a BaseSkin child exists, writes
 * the value onto CollectibleBase and returns the object with its collider disabled. The overload
 * without a rotation uses Quaternion.identity, and value defaults to 1.
 */
using ProjectStar;
using UnityEngine;
//------------------------------------------------------------------------
public static class CollectibleFactory
{    
    public static GameObject CreateCollectible(string identifier, Vector3 position, int value = 1)
    {
        return CreateCollectible(identifier, position, Quaternion.identity, value);
    }
    //------------------------------------------------------------------------
    public static GameObject CreateCollectible(string identifier, Vector3 position, Quaternion rotation, int value = 1)
    {
        GameObject go                   = GameObjectManager.Instance.Spawn(identifier, position, rotation, false, false, true);
        var collectibleContainer        = go.GetComponentInChildren<BaseSkin>();
        // Unity's object-to-bool conversion is false when no BaseSkin child was found.
        if(collectibleContainer)
        {
            // Default collectible can work out of the box
            collectibleContainer.UpdateSkin();
        }
        
        var collectible                 = go.GetComponent<CollectibleBase>();
        // The spawned prefab must carry a CollectibleBase on its root object.
        collectible.value               = value;

        // Collider is disabled before the collectible can be pulled to avoid collection without contact        
        go.GetComponent<Collider>().enabled     = false;
        return go;
    }
}

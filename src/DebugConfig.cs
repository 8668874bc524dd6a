/*
 * Holds a hitbox debug toggle and a prefab reference in an addressable singleton asset.
 */
using UnityEngine;

[System.Serializable]
public class DebugConfig : AddressableSingletonScriptableObject<DebugConfig> 
{
    public bool debugHitboxes = false;
	public GameObject debugSphere = null;
}

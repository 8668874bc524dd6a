/*
 * Takes its scene from whichever scene dynamicOwner is in, looked up by name; a missing or
 * destroyed owner gives null.
 */
using System;
using UnityEngine;


[Serializable]
public class DynamicPortalID : PortalID
{
    public GameObject dynamicOwner;

    public override SceneData GetSceneData()
    {
        if (dynamicOwner)
        {
            string sceneName = dynamicOwner.scene.name;
            return AddressableSingletonScriptableObject<SceneDatabase>.Instance.GetEntry(sceneName);
        }
        else
            return null;
    }
}

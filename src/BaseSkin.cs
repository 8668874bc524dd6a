/*
 * Picks the material for the current scene and passes it, with the active zone, to a subclass's
 * SwapSkin. UpdateSkin does nothing when the world or its scene controller is missing.
 */
using UnityEngine;
public abstract class BaseSkin : MonoBehaviour
{
    public virtual void UpdateSkin()
    {
        if (Contexts.sharedInstance.world != null && Contexts.sharedInstance.world.hasSceneController)
        {
            var sceneController = Contexts.sharedInstance.world.sceneController.value;
            if (sceneController)
            {
                // Overworld scenes take the outdoor material from the global visual config; every
                // other scene takes the interior one.
                var targetMat = sceneController.sceneData.isOverworld
                    ? AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.outdoor
                    : AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.interior;

                var curZone = sceneController.sceneData.zone;

                // When the world has a current zone, it overrides the zone stored in the scene
                // data.
                if (Contexts.sharedInstance.world.hasCurrentZone)
                {
                    curZone = Contexts.sharedInstance.world.currentZone.zone;
                }

                SwapSkin(curZone, targetMat);
            }
        }
    }

    protected abstract void SwapSkin(ZoneType zone, Material targetMat);
}

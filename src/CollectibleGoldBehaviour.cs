/*
 * Adds gold for a collected pickup, scaled by the global gold multiplier and, while an infinity
 * tower timer exists, by the tower gold multiplier. It then notifies the generic spawner and
 * schedules onCollectCallback.
 */
using UnityEngine;
using ProjectStar;
//----------------------------------------------------------------------
public class CollectibleGoldBehaviour : CollectibleBase
{
    //----------------------------------------------------------------------
    public override void DoOnCollect()
    {
        if (coll != null)
        {
            coll.enabled                    = false;
        }
        // Each step rounds up: value 3 with a global multiplier of 1.25 gives ceil(3.75) = 4, and
        // a tower multiplier of 2 then gives 8.
        int goldValue                   = Mathf.CeilToInt(value * GetGlobalGoldMultiplier());
        if (Contexts.sharedInstance.game.hasInfinityTowerTimer)
        {
            goldValue                   = Mathf.CeilToInt(goldValue * GameConfig.Instance.infinityTowerConfig.collectedGoldMultiplier);
        }

        Contexts.sharedInstance.gameState.gold.value.currValue += goldValue;
        // The despawn is reported to the generic spawner right away, before the clip delay.
        Contexts.sharedInstance.world.genericSpawnerEventHolder.relayObj.onItemDespawned.Dispatch(gameObject);
        StartCoroutine(DelayBeforeCallback(anim[anim.clip.name].length));
    }

    private float GetGlobalGoldMultiplier()
    {
        return GameplayHelper.GetGlobalGoldMultiplier();
    }
}

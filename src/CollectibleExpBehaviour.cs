/*
 * Adds experience for a collected pickup. The value is scaled first by the infinity tower
 * multiplier when that timer exists and then by the experience multiplier, and onCollectCallback
 * is scheduled after the default clip's length.
 */
using UnityEngine;
using ProjectStar;
//----------------------------------------------------------------------
public class CollectibleExpBehaviour : CollectibleBase
{
    //----------------------------------------------------------------------
    public override void DoOnCollect()
    {
        if (coll != null)
        {
            coll.enabled                    = false;
        }
        int collectedValue              = value;
        if (Contexts.sharedInstance.game.hasInfinityTowerTimer)
        {
            collectedValue              = Mathf.CeilToInt(collectedValue * GameConfig.Instance.infinityTowerConfig.collectedExpMultiplier);
        }
        // The tower step rounds up and this step rounds down. For example, value 3 with a tower
        // multiplier of 1.5 gives ceil(4.5) = 5, and an experience multiplier of 1.5 then gives
        // floor(7.5) = 7.
        int addedExpValue               = Mathf.FloorToInt(collectedValue * GameplayHelper.MewGameGetExperienceMultiplier());

        Contexts.sharedInstance.gameState.experience.value.currValue += addedExpValue;
        StartCoroutine(DelayBeforeCallback(anim[anim.clip.name].length));
    }
}

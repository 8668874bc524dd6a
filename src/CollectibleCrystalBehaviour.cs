/*
 * Collects a crystal: it disables the collider, adds value to the crystal count, then dispatches
 * onCollectCallback after the length of the Animation's default clip.
 */
using UnityEngine;
using ProjectStar;
//----------------------------------------------------------------------
public class CollectibleCrystalBehaviour : CollectibleBase
{
    //----------------------------------------------------------------------
    public override void DoOnCollect()
    {
        if (coll != null)
        {
            coll.enabled                    = false;
        }
        Contexts.sharedInstance.gameState.crystal.value.currValue += value;
        StartCoroutine(DelayBeforeCallback(anim[anim.clip.name].length));
    }
}

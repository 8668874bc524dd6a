/*
 * PlayMaker action that starts the tower manager's animations. By default it finishes from the
 * manager's completion callback; with noWait it passes no callback and finishes immediately.
 */
using System;
using DG.Tweening;
using HutongGames.PlayMaker;

[ActionCategory("Custom - Infinity Tower")]
public class InfinityTowerAnimsStart : InfinityTowerFSMActionBase
{
    public bool noWait;
    
    public override void OnEnter()
    {
        Action endAction = null;
        if (!noWait) endAction = Finish;
        
        manager.StartAnimations(endAction);

        if (noWait) Finish();
    }
    
    public override string AutoName()
    {
        return PlayMakerUtils.GetNoWaitNaming(this, noWait);
    }
}

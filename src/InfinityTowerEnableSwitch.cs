/*
 * PlayMaker action that activates the tower switch graphic and plays its Start trigger, then
 * activates the start-wave and exit interactables.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Infinity Tower")]
public class InfinityTowerEnableSwitch : InfinityTowerFSMActionBase
{
    public override void OnEnter()
    {
        manager.interactableSwitchGraphic.SetActive(true);
        Animator anim = manager.interactableSwitchGraphic.GetComponent<Animator>();
        // A pending Stop trigger is cleared first so it cannot override Start.
        anim.ResetTrigger(AnimatorHash.Stop);
        anim.SetTrigger(AnimatorHash.Start);
        
        manager.interactableSwitchStartWaveInteractable.SetActive(true);
        manager.interactableSwitchExitInteractable.SetActive(true);
        Finish();
    }
}

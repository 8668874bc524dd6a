/*
 * PlayMaker action that plays the Stop trigger on the tower switch graphic's Animator and
 * deactivates the start-wave and exit interactables.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Infinity Tower")]
public class InfinityTowerDisableSwitch : InfinityTowerFSMActionBase
{
    public override void OnEnter()
    {
        Animator anim = manager.interactableSwitchGraphic.GetComponent<Animator>();
        // A pending Start trigger is cleared so it cannot fire after Stop.
        anim.ResetTrigger(AnimatorHash.Start);
        anim.SetTrigger(AnimatorHash.Stop);
        
        manager.interactableSwitchStartWaveInteractable.SetActive(false);
        manager.interactableSwitchExitInteractable.SetActive(false);
        Finish();
    }
}

/*
 * Moves the player ship to a target's x and z while keeping its own height. It plays the despawn
 * animation, does the move in a one-time callback when that animation state exits, then triggers
 * the spawn animation. The action finishes right away without waiting for the move.
 */
using HutongGames.PlayMaker;
using Entitas;
using Entitas.Unity;
using DG.Tweening;
using ProjectStar;
using Gardaro;
using Sigtrap.Relays;
using UnityEngine;

[ActionCategory("Custom - Ship")]
[Note("Note that this is a \"No Wait\" action.")]
public class TeleportPlayerShip : FsmStateAction
{
    public FsmGameObject target;
    public bool useTargetRotation = true;

    public override void OnEnter()
    {
        var playerShip = Contexts.sharedInstance.game.playerShipEntity;
        if (playerShip == null)
        {
            // With no ship entity the action returns without calling Finish.
            return;
        }

        playerShip.animator.value.ResetTrigger(AnimatorHash.Spawn);
        playerShip.animator.value.SetTrigger(AnimatorHash.Despawn);

        var despawnAnimation = playerShip.animator.value.GetBehaviour<PlayerShipDespawnAnimatorStateBehaviour>();

        despawnAnimation.onStateExitCallback.AddOnce(() =>
        {
            // The character controller is disabled while the transform is set and enabled again
            // afterwards, so the controller does not hold the ship at its old position.
            playerShip.characterController.value.enabled = false;
            // Example: a ship at height 2 and a target at (10, 0, -4) ends up at (10, 2, -4), with
            // the target's rotation.
            playerShip.transform.value.SetPositionAndRotation(new Vector3(target.Value.transform.position.x,
                    playerShip.transform.value.position.y, target.Value.transform.position.z),
                target.Value.transform.rotation);
            playerShip.shipSailInfo.cloth.GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = false;

            playerShip.characterController.value.enabled = true;
            playerShip.animator.value.SetTrigger(AnimatorHash.Spawn);

            // Any heal-region component is removed after the teleport.
            if (playerShip.hasInHealRegion)
                playerShip.RemoveInHealRegion();
        });
        
        // Finish runs before the callback fires, so the state can exit while the ship is still
        // despawning.
        Finish();
    }
}

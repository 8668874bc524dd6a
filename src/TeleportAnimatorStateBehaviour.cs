/*
 * When the animator leaves the state this behaviour sits on, fires the teleport callback of the
 * game entity linked to the animator's object, if there is one.
 */
using UnityEngine;

public class TeleportAnimatorStateBehaviour : StateMachineBehaviour {
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (!UnityEntitasHelper.GetSpecificEntity<GameEntity>(animator.gameObject, out GameEntity gameEntity)) {
            return;
        }

        if (!gameEntity.hasTeleportCallback) {
            return;
        }

        gameEntity.teleportCallback.value.Dispatch();
    }
}

/*
 * Handles the state that ends sleep. Entering it keeps the sleeping and interact-blocked flags
 * set, and leaving it runs CleanUpSleepExitAnimator, which undoes what the sleep state applied.
 * The cleanup clears the four action locks and destroys the sleeping save stone only when the
 * entity has an animator component. The invincible, sleeping, interact-blocked and
 * cannot-be-aggroed flags are cleared in every case.
 */
using Entitas.Unity;
using UnityEngine;


public class PlayerSleepExitAnimatorStateBehaviour : StateMachineBehaviour {
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (!animator.gameObject.GetSpecificEntity(out GameEntity playerEntity)) {
            return;
        }

        playerEntity.isPlayerSleeping = true;
        playerEntity.isInteractBlocked = true;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex) {
        CleanUpSleepExitAnimator(animator.gameObject.GetEntityLink().entity as GameEntity);
    }

    /// <summary>
    /// Static and entity-based, so it can run without an animator state callback.
    /// </summary>
    public static void CleanUpSleepExitAnimator(GameEntity gameEntity) {
        if (gameEntity.hasAnimator) {
            Animator animator = gameEntity.animator.value;
            gameEntity.animationFlags.value &= ~(AnimationFlags.CannotMove |
                                                AnimationFlags.CannotAttack |
                                                AnimationFlags.CannotRoll |
                                                AnimationFlags.CannotCastSpell);
            // The stone is looked up through the entity linked to the animator's object, which
            // matches gameEntity when that object links back to it.
            if (animator.gameObject != null && animator.gameObject.GetEntityLink()) {
                var entity = animator.gameObject.GetEntityLink().entity as GameEntity;
                var stone = Contexts.sharedInstance.game.GetEntityWithPlayerSleepingSaveStone(entity);
                if (stone != null) {
                    stone.isDestroyed = true;
                }
            }
        }

        gameEntity.isInvincible = false;
        gameEntity.isPlayerSleeping = false;
        gameEntity.isInteractBlocked = false;
        gameEntity.isPlayerCannotBeAggroed = false;
    }
}

/*
 * Locks player movement for the length of the wake animation state by setting CannotMove on enter
 * and clearing it on exit. Both callbacks do nothing when the animator's object has no linked
 * entity.
 */
using UnityEngine;


public class PlayerWakeAnimatorStateBehaviour : StateMachineBehaviour {
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (!animator.gameObject.GetSpecificEntity(out GameEntity e)) {
            return;
        }

        e.animationFlags.value |= AnimationFlags.CannotMove;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (!animator.gameObject.GetSpecificEntity(out GameEntity e)) {
            return;
        }

        // Only the CannotMove bit is cleared; any other flags set meanwhile stay.
        e.animationFlags.value &= ~(AnimationFlags.CannotMove);
    }
}

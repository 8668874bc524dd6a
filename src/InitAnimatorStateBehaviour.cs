/*
 * On entering the state, updates the animator twice with zero elapsed time, so the pose is
 * evaluated without advancing the animation.
 */
using UnityEngine;

public class InitAnimatorStateBehaviour : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.Update(0);
        animator.Update(0);
    }
}

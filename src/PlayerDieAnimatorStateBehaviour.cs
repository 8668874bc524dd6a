/*
 * On leaving the death state, clears the die and revive triggers so neither stays pending.
 */
using UnityEngine;

public class PlayerDieAnimatorStateBehaviour : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.ResetTrigger(AnimatorHash.DieTrigger);
        animator.ResetTrigger(AnimatorHash.ReviveTrigger);
    }
}

/*
 * On leaving the run state while the animator flags spell casting, marks the linked entity as
 * previously running.
 */
using Entitas.Unity;
using UnityEngine;

public class PlayerRunAnimatorStateBehaviour : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var entity = (GameEntity)animator.gameObject.GetEntityLink().entity;

        if (animator.GetBool(AnimatorHash.IsCastingSpell))
        {
            entity.isPreviouslyRunning = true;
        }
    }
}

/*
 * While the ship-enter state plays, the linked entity cannot be hit. Entering also clears the
 * animator's active flag and exit removes the hit block. IsActive is not restored here; the
 * ship-exit state sets it back to true.
 */
using Entitas.Unity;
using UnityEngine;

public class PlayerShipEnterAnimatorStateBehaviour : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var entity = (GameEntity)animator.gameObject.GetEntityLink().entity;

        // Ship animator shouldn't be able to transition into the fade-to-old state
        animator.SetBool(AnimatorHash.IsActive, false);

        entity.animationFlags.value |= AnimationFlags.CannotGetHit;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var entity = (GameEntity)animator.gameObject.GetEntityLink().entity;

        entity.animationFlags.value &= ~AnimationFlags.CAN_GET_HIT_MASK;
    }
}

/*
 * On entering the run sub-state, removes any speed tween on the linked entity, as the hit and roll
 * behaviours also do.
 */
using Entitas.Unity;
using UnityEngine;

public class PlayerRunSubStateAnimatorStateBehaviour : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var entity = (GameEntity)animator.gameObject.GetEntityLink().entity;
        if (entity.hasSpeedTween)
        {
            entity.RemoveSpeedTween();
        }
    }
}

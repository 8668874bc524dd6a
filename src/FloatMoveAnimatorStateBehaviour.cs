/*
 * Mirrors this state's enter and exit onto the attached float's animator, setting its "isRunning"
 * bool on enter and clearing it on exit; entities without a float are skipped.
 */
using UnityEngine;
using Entitas.Unity;

public class FloatMoveAnimatorStateBehaviour : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity gameEntity = animator.gameObject.GetEntityLink().entity as GameEntity;

        if (gameEntity.hasAttachableFloat)
        {
            // The float is a separate linked entity, so its own animator receives the bool.
            GameEntity floatEntity = gameEntity.attachableFloat.attachableFloat.GetEntityLink().entity as GameEntity;
            floatEntity.animator.value.SetBool("isRunning", true);
        }
    }
    
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity gameEntity = animator.gameObject.GetEntityLink().entity as GameEntity;
        if (gameEntity.hasAttachableFloat)
        {
            GameEntity floatEntity = gameEntity.attachableFloat.attachableFloat.GetEntityLink().entity as GameEntity;
            floatEntity.animator.value.SetBool("isRunning", false);
        }
    }
}

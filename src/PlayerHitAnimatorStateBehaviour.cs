/*
 * While the hit-reaction state plays, the linked entity is marked as flinching and blocked from
 * attacking, rolling and casting. Entering also cuts a moving entity to a quarter of its current
 * max speed and drops any speed tween. Exit clears those three blocks and the flinch marker.
 */
using UnityEngine;
using Entitas;
using Entitas.Unity;

public class PlayerHitAnimatorStateBehaviour : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var entity = (GameEntity)animator.gameObject.GetEntityLink().entity;

        entity.animationFlags.value |= AnimationFlags.CannotAttack | AnimationFlags.CannotRoll | AnimationFlags.CannotCastSpell;
        entity.isPlayerFlinching = true;

        if (entity.isMoving)
        {
            // Example: a current max speed of 8 gives a flinch speed of 2.
            entity.moveSpeed.value = entity.maxMoveSpeed.current * 0.25f;
        }

        if (entity.hasSpeedTween)
        {
            entity.RemoveSpeedTween();
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var entity = (GameEntity)animator.gameObject.GetEntityLink().entity;

        ResetAnimationFlags(entity);

        entity.isPlayerFlinching = false;
    }

    private void ResetAnimationFlags(GameEntity e)
    {
        // Removing the following flags:
        // CannotAttack | CannotRoll | CannotCastSpell
        e.animationFlags.value &= ~(AnimationFlags.CAN_ATTACK_MASK | AnimationFlags.CAN_ROLL_MASK | AnimationFlags.CAN_CAST_SPELL_MASK);
    }
}

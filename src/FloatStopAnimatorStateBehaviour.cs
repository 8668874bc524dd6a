/*
 * Runs the water-to-land transition. On entry it raises the transition event, leaves the water
 * state and locks actions. Movement unlocks once the animation is more than 80% through. On exit
 * it restores wall collisions, removes the transition markers and clears every lock set on entry.
 */
using UnityEngine;
using Entitas.Unity;

public class FloatStopAnimatorStateBehaviour : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity gameEntity = animator.gameObject.GetEntityLink().entity as GameEntity;
        gameEntity.AddFloatTransitionEvent(FloatTransitionType.WATER_TO_LAND);
        // Unlike the start transition, the water state is cleared at the beginning of the state
        // rather than at its end.
        gameEntity.isinWater = false;
        animator.SetBool(AnimatorHash.IsInWater, false);
        animator.SetBool(AnimatorHash.IsTransitioning, true);
        gameEntity.animationFlags.value |=  AnimationFlags.CannotMove
                                            | AnimationFlags.CannotAttack
                                            | AnimationFlags.CannotRoll
                                            | AnimationFlags.CannotGetHit
                                            | AnimationFlags.CannotGetKnockback
                                            | AnimationFlags.CannotCastSpell;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity gameEntity = animator.gameObject.GetEntityLink().entity as GameEntity;
        // Normalized time is 1 per clip length, so at 0.85 the player can move again before the
        // exit clears the other locks.
        if (stateInfo.normalizedTime > .8f)
            gameEntity.animationFlags.value &= ~AnimationFlags.CannotMove;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity gameEntity = animator.gameObject.GetEntityLink().entity as GameEntity;
        animator.SetBool(AnimatorHash.IsTransitioning, false);

        // IgnoreCollision on all the wallColliders this frame, in case they weren't ignored in "OnStateEnter" above (probably entered wall this frame)
        foreach (Collider c in gameEntity.wallColliders.value)
        {
            // False re-enables collision with each wall the character was recorded inside.
            Physics.IgnoreCollision(gameEntity.characterController.value, c, false);
        }
        gameEntity.wallColliders.value.Clear();

        if (gameEntity.hasinWall)
            gameEntity.RemoveinWall();

        if (gameEntity.hasTransitioning)
            gameEntity.RemoveTransitioning();
        // Removes the event added in OnStateEnter.
        gameEntity.RemoveFloatTransitionEvent();

        // Removes all six locks, including hit and knockback, which the start transition leaves
        // set.
        ResetAnimationFlags(gameEntity);
    }

    private void ResetAnimationFlags(GameEntity e)
    {
        // Clears every flag set in OnStateEnter.
        e.animationFlags.value &= ~(  AnimationFlags.CannotAttack
                                    | AnimationFlags.CannotRoll
                                    | AnimationFlags.CannotGetHit
                                    | AnimationFlags.CannotGetKnockback
                                    | AnimationFlags.CannotCastSpell
                                    | AnimationFlags.CannotMove
                                  );
    }
}

/*
 * Runs the land-to-water transition. On entering the state it raises a transition event, marks the
 * animator as transitioning and locks movement, attacks, rolls, hits, knockback and spells. On
 * exiting it restores collision with walls the character was inside, sets the in-water state and
 * clears the event, but lifts only part of the locks.
 */
using UnityEngine;
using Entitas.Unity;

public class FloatStartAnimatorStateBehaviour : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity gameEntity = animator.gameObject.GetEntityLink().entity as GameEntity;
        // This is paired with RemoveFloatTransitionEvent in OnStateExit, so the event exists only
        // while the state runs.
        gameEntity.AddFloatTransitionEvent(FloatTransitionType.LAND_TO_WATER);
        animator.SetBool(AnimatorHash.IsTransitioning, true);
        gameEntity.animationFlags.value |=  AnimationFlags.CannotMove
                                            | AnimationFlags.CannotAttack
                                            | AnimationFlags.CannotRoll
                                            | AnimationFlags.CannotGetHit
                                            | AnimationFlags.CannotGetKnockback
                                            | AnimationFlags.CannotCastSpell;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity gameEntity = animator.gameObject.GetEntityLink().entity as GameEntity;
        // IgnoreCollision on all the wallColliders this frame, in case they weren't ignored in "OnStateEnter" above (probably entered wall this frame)
        foreach (Collider c in gameEntity.wallColliders.value)
        {
            // Passing false turns collision back on between the character controller and each
            // recorded wall collider.
            Physics.IgnoreCollision(gameEntity.characterController.value, c, false);
        }
        // The list is emptied so the next transition starts with no recorded walls.
        gameEntity.wallColliders.value.Clear();

        if (gameEntity.hasinWall)
            gameEntity.RemoveinWall();

        // The entity is marked as in the water only once the transition has finished.
        gameEntity.isinWater = true;
        if (gameEntity.hasTransitioning)
            gameEntity.RemoveTransitioning();
        animator.SetBool(AnimatorHash.IsTransitioning, false);
        animator.SetBool(AnimatorHash.IsInWater, true);
        gameEntity.RemoveFloatTransitionEvent();

        // Clears four of the six locks; CannotGetHit and CannotGetKnockback remain set after this
        // state.
        ResetAnimationFlags(gameEntity);
    }

    private void ResetAnimationFlags(GameEntity e)
    {
        e.animationFlags.value &= ~(  AnimationFlags.CannotAttack
                                    | AnimationFlags.CannotRoll
                                    | AnimationFlags.CannotCastSpell
                                    | AnimationFlags.CannotMove
                                  );
    }
}

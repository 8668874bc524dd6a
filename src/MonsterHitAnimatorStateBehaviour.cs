/*
 * Freezes a monster's movement and attacks while it is in a hit animation state, unless its config
 * exempts it from the movement freeze, and clears both flags on exit.
 */
using UnityEngine;
using Entitas.Unity;

public class MonsterHitAnimatorStateBehaviour : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var e = animator.gameObject.GetEntityLink().entity as GameEntity;
        StartHitPhase(e);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var e = animator.gameObject.GetEntityLink().entity as GameEntity;
        ResetAnimationFlags(e);
    }

    private void StartHitPhase(GameEntity e)
    {
        e.animationFlags.value |= AnimationFlags.CannotMove | AnimationFlags.CannotAttack;
        // Both flags are set first, then CannotMove is taken back out for exempt units.
        if(e.unitConfig.value.ignoreHitMovementFreeze)
            e.animationFlags.value &= ~AnimationFlags.CannotMove;
    }

    private void ResetAnimationFlags(GameEntity e)
    {
        // ~A & ~B equals ~(A | B), so both bits clear and the other flags stay as they are.
        e.animationFlags.value &= ~AnimationFlags.CannotMove & ~AnimationFlags.CannotAttack;
    }
}

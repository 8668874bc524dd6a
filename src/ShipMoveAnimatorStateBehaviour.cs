/*
 * Blends a ship's movement animation by speed. On entering the state it caches the entity and the
 * reciprocal of its max move speed; each frame it sets the speed blend and a playback speed
 * multiplier.
 */
using UnityEngine;

public class ShipMoveAnimatorStateBehaviour : StateMachineBehaviour
{
    private GameEntity e;
    private float maxMovespeedReciprocal;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        e = animator.gameObject.GetSpecificEntity<GameEntity>();
        if (e is null)
        {
            return;
        }
        // With the cached reciprocal the blend is speed divided by max, so a speed of 3 with a max
        // of 6 gives 0.5.
        maxMovespeedReciprocal = 1f / e.maxMoveSpeed.actual;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (e is null || !e.hasMoveSpeed)
        {
            return;
        }
        
        var blend = e.moveSpeed.value * maxMovespeedReciprocal;
        animator.SetFloat(AnimatorHash.ShipSpeedBlend, blend);

        if (e.isSprinting)
        {
            // While sprinting, playback runs at speed divided by the original max, never below 1.
            // For example, 9 over 6 gives 1.5.
            animator.SetFloat(AnimatorHash.MoveSpeedMultiplier, Mathf.Max(1, e.moveSpeed.value/e.maxMoveSpeed.original));
        }
        else animator.SetFloat(AnimatorHash.MoveSpeedMultiplier, 1);
    }
}

using UnityEngine;

/// <summary>
/// Checks a queued attack on entering idle.
/// </summary>
public class PlayerIdleAnimatorStateBehaviour : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!UnityEntitasHelper.GetSpecificEntity(animator.gameObject, out GameEntity e))
        {
            return;
        }

        bool wantsToAttack = e.hasAttackCommand && !e.isInactive && !e.animationFlags.value.HasFlag(AnimationFlags.CannotAttack);

        // If the player just exited the roll animation while wanting to attack, switch to the attack animation
        if (wantsToAttack)
        {
            animator.SetBool(AnimatorHash.IsAttacking, wantsToAttack);
            // Updating with zero time applies the new bool in the same frame instead of waiting
            // for the next animator tick.
            animator.Update(0);
        }
    }
}

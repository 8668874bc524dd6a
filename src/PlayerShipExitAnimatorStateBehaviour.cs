/*
 * Steps the ship-exit state through phases named by its clip's animation events. Entering records
 * each event's function name and its time as a fraction of clip length, then blocks moving,
 * attacking, rolling, being hit and casting. Each update starts at most one phase whose time has
 * passed, lifting either the move and roll blocks or the attack and cast blocks. Exit restores
 * IsActive and clears all the block masks.
 */
using Entitas.Unity;
using UnityEngine;

public class PlayerShipExitAnimatorStateBehaviour : StateMachineBehaviour
{
    int currentAnimationPhase;
    int numberOfPhases;

    /// <summary>
    /// There is room for 8 events, so the clip must have no more than 8.
    /// </summary>
    string[] phaseNames = new string[8];
    float[] normalizedPhaseTimes = new float[8];

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var e = (GameEntity)animator.gameObject.GetEntityLink().entity;

        // Getting animation event function names
        AnimationClip clip = animator.GetCurrentAnimatorClipInfo(layerIndex)[0].clip;
        AnimationEvent[] events = clip.events;
        numberOfPhases = events.Length;

        for (int i = 0; i < numberOfPhases; i++)
        {
            phaseNames[i] = events[i].functionName;
            // Example: an event at 0.3 s in a 1.2 s clip gives 0.25, on the same scale as
            // normalizedTime.
            normalizedPhaseTimes[i] = events[i].time / clip.length;
        }

        // Phase 0 counts as already reached, so the first event is never dispatched and checks
        // begin at index 1.
        currentAnimationPhase = 0;

        e.animationFlags.value |=
            AnimationFlags.CannotMove |
            AnimationFlags.CannotAttack |
            AnimationFlags.CannotRoll |
            AnimationFlags.CannotGetHit |
            AnimationFlags.CannotCastSpell;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity e = (GameEntity)animator.gameObject.GetEntityLink().entity;

        int nextAnimationPhase = currentAnimationPhase + 1;

        // Only one phase advances per frame, so phases whose times pass together take successive
        // frames.
        if (nextAnimationPhase < numberOfPhases && stateInfo.normalizedTime > normalizedPhaseTimes[nextAnimationPhase])
        {
            // Event names that match neither method still advance the phase.
            switch (phaseNames[nextAnimationPhase])
            {
                case nameof(StartAttackPhase):
                    StartAttackPhase(e);
                    break;
                case nameof(StartMovePhase):
                    StartMovePhase(e);
                    break;
            }

            currentAnimationPhase = nextAnimationPhase;
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity e = (GameEntity)animator.gameObject.GetEntityLink().entity;
        
        animator.SetBool(AnimatorHash.IsActive, true);
        ResetAnimationFlags(e);
    }

    private void StartMovePhase(GameEntity e)
    {
        // Remove cannot move, cannot roll flag
        e.animationFlags.value &= ~(AnimationFlags.CannotMove | AnimationFlags.CannotRoll);
    }


    private void StartAttackPhase(GameEntity e)
    {
       // Remove cannot attack, cannot cast spell flag
       e.animationFlags.value &= ~(AnimationFlags.CannotAttack | AnimationFlags.CannotCastSpell);
    }

    void ResetAnimationFlags(GameEntity e)
    {
        e.animationFlags.value &= ~(AnimationFlags.CAN_MOVE_MASK | AnimationFlags.CAN_ATTACK_MASK | AnimationFlags.CAN_CAST_SPELL_MASK | AnimationFlags.CAN_ROLL_MASK | AnimationFlags.CAN_GET_HIT_MASK | AnimationFlags.CAN_TAKE_DAMAGE_MASK);
    }
}

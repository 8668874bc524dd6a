using UnityEngine;
using Entitas.Unity;
using ProjectStar;
using System.Linq;

/// <summary>
/// Using callback for when specific phases are hit. Note that the times used are normalized dependening on the length of the animation.
/// Normalized = 1: time passed after 1 length
/// Normalized = 0.5: The entity is now halfway through the animation.
/// </summary>
public class FloatBoostAnimatorStateBehaviour : StateMachineBehaviour
{
    private int numberOfPhases;
    /// <summary>
    /// Phase arrays have room for eight entries; a clip with more than eight events runs past them.
    /// </summary>
    private string[] phaseNames = new string[8]; // max 8 actions, 1+phaseCount*2+1 (start action+rollStart+phaseList+rollEnd+endAction), assuming always 2 action per phase
    private float[] normalizedPhaseTimes = new float[8];

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity gameEntity = animator.gameObject.GetEntityLink().entity as GameEntity;
        gameEntity.isRolling = true;


        // Setting Events, get clip from current state no. Found in post i.e (2: first split); then get clip[0] in to clips to use as reference.
        AnimationClip clip = animator.GetCurrentAnimatorClipInfo(layerIndex)[0].clip;
        var events = clip.events;
        numberOfPhases = events.Length; // the last event is the end of the animation.

        // Setting events for phase watcher
        for (int i = 0; i < numberOfPhases; ++i)
        {
            phaseNames[i] = events[i].functionName;
            // Event times become fractions of the clip length, so an event at 0.3s in a 0.6s clip
            // is stored as 0.5.
            normalizedPhaseTimes[i] = events[i].time / clip.length;
        }
        StartRoll(gameEntity);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    //CLEAR PARAMETERS ETC
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity gameEntity = animator.gameObject.GetEntityLink().entity as GameEntity;
        gameEntity.isRolling = false;
        // DoubleRoll is cleared on exit so a queued second boost does not carry into the next
        // state.
        animator.SetBool(AnimatorHash.DoubleRoll, false);

        ResetAnimationFlags(gameEntity);
    }

    private void StartRoll(GameEntity e)
    {
        e.animationFlags.value |=   AnimationFlags.CannotMove
                                    | AnimationFlags.CannotAttack
                                    | AnimationFlags.CannotRoll
                                    | AnimationFlags.CannotCastSpell;

        if (e.hasRollCommand)
        {
            // A near-zero roll direction falls back to the current direction.
            Vector3 dir = e.rollCommand.direction.sqrMagnitude > Constants.EPSILON ? e.rollCommand.direction.normalized : e.direction.value;
            e.facing.value = e.direction.value = dir;
            e.RemoveRollCommand();
            // The command is consumed here and the roll count raised, so one command yields one
            // boost.
            e.ReplaceRollCount(e.rollCount.value + 1);
        }

        if (e.hasPositionTween)
            e.RemovePositionTween();

        var def = AddressableSingletonScriptableObject<GameConfig>.Instance.player.floatBoostConfig;
        e.ReplaceSpeedTween(def.startSpeed, def.endSpeed, def.duration, def.ease, 0);
    }

    private void ResetAnimationFlags(GameEntity e)
    {
        // Clears only the flags set by StartRoll.
        e.animationFlags.value &= ~(  AnimationFlags.CannotAttack
                                    | AnimationFlags.CannotRoll
                                    | AnimationFlags.CannotCastSpell
                                    | AnimationFlags.CannotMove
                                  );
    }
}

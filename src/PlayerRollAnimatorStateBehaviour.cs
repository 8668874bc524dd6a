using Entitas;
using Entitas.Unity;
using UnityEngine;

/// <summary>
/// Drives the roll through animation events on the clip. Each event's time is turned into a
/// normalized point, and the matching phase method runs once that point is passed.
/// </summary>
public class PlayerRollAnimatorStateBehaviour : StateMachineBehaviour
{
    int currentAnimationPhase;
    int numberOfPhases;

    /// <summary>
    /// These arrays hold at most 16 phases, so a clip with more than 16 events would overflow them.
    /// </summary>
    string[] phaseNames = new string[16];
    float[] normalizedPhaseTimes = new float[16];

    bool movePhaseFinished;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity e = animator.gameObject.GetEntityLink().entity as GameEntity;

        e.isRolling = true;

        // Check if additional roll cooldown is present
        float backLogCooldown = e.hasAdvancedStatModifiers ? e.advancedStatModifiers.value.GetModifier(AdvancedStatType.ADDITIONAL_ROLL_COOLDOWN_MILLISECONDS) * 0.001f : 0f;

        if (backLogCooldown > 0f)
        {
            // Add additional roll cooldown
            e.ReplaceRollCooldown(backLogCooldown);
        }

        animator.SetBool(AnimatorHash.IsRolling, true);

        if (e.hasSwapWeaponCommand)
        {
            // A weapon swap queued during a roll must not play its own animation.
            e.swapWeaponCommand.playAnimation = false;
        }

        e.animator.value.ResetTrigger(AnimatorHash.ChangeEquip);

        movePhaseFinished = false;

        // Getting animation event function names
        AnimationClip clip = animator.GetCurrentAnimatorClipInfo(layerIndex)[0].clip;
        AnimationEvent[] events = clip.events;
        numberOfPhases = events.Length;

        for (int i = 0; i < numberOfPhases; i++)
        {
            phaseNames[i] = events[i].functionName;
            // Normalized times compare with stateInfo.normalizedTime. For example, an event at 0.3
            // s in a 0.6 s clip gives 0.5.
            normalizedPhaseTimes[i] = events[i].time / clip.length;
        }

        // Start at -1 so the first event, index 0, is also dispatched.
        currentAnimationPhase = -1;

        StartRoll(e);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity e = animator.gameObject.GetEntityLink().entity as GameEntity;

        // Events are assumed to be in time order, because only the next one is checked.
        int nextAnimationPhase = currentAnimationPhase + 1;

        // Check animator phases each frame
        if (nextAnimationPhase < numberOfPhases)
        {
            bool shouldChangePhase = stateInfo.normalizedTime > normalizedPhaseTimes[nextAnimationPhase];

            // Several phases can be passed in one frame, for example after a frame drop. Each is
            // still run in order, so none of its flag changes are lost.
            while (shouldChangePhase)
            {
                shouldChangePhase = false;
                switch (phaseNames[nextAnimationPhase])
                {
                    case nameof(Roll_SpellCastPhase):
                        Roll_SpellCastPhase(e);
                        break;
                    case nameof(Roll_DashAttackPhase):
                        Roll_DashAttackPhase(e);
                        break;
                    case nameof(Roll_AttackPhase):
                        Roll_AttackPhase(e);
                        break;
                    case nameof(Roll_MultiRollPhase):
                        Roll_MultiRollPhase(e);
                        break;
                    case nameof(Roll_MovePhase):
                        Roll_MovePhase(e);
                        break;
                    case nameof(Roll_StartInvulnerability):
                        Roll_StartInvulnerability(e);
                        break;
                    case nameof(Roll_RemoveInvulnerability):
                        Roll_RemoveInvulnerability(e);
                        break;
                    case nameof(Roll_DashAttackCancelPhase):
                        Roll_DashAttackCancelPhase(e);
                        break;
                }
                currentAnimationPhase = nextAnimationPhase;

                nextAnimationPhase = currentAnimationPhase + 1;
                if (nextAnimationPhase < numberOfPhases)
                {
                    // Check if the next phase should also be switched to in this frame
                    shouldChangePhase = stateInfo.normalizedTime > normalizedPhaseTimes[nextAnimationPhase];
                }

            }
        }

        // Roll attack phase per frame updates
        if (currentAnimationPhase < phaseNames.Length && currentAnimationPhase >= 0 && phaseNames[currentAnimationPhase] == nameof(Roll_AttackPhase))
        {
            UpdateRollAttackPhase(e);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var entity = (GameEntity)animator.gameObject.GetEntityLink().entity;

        entity.isRolling = false;

        animator.SetBool(AnimatorHash.IsRolling, false);
        animator.SetBool(AnimatorHash.DoubleRoll, false);

        ResetAnimationFlags(entity);

        // Hard remove speed tween immediately if it exists. There are edge cases where the animation transitions too quickly during the roll that the flags don't get reset properly
        if (entity.hasSpeedTween)
        {
            entity.RemoveSpeedTween();
        }

        // Keep original sprint speed at the end of rolls
        if (entity.isMoving && entity.isSprinting)
        {
            entity.moveSpeed.value = entity.maxMoveSpeed.current;
        }

        // If the player exits roll control while casting a spell, set the previous flag to true
        // This is to ensure the player is able to resume the previous movement state (running or walking)
        if (animator.GetBool(AnimatorHash.IsCastingSpell) && !movePhaseFinished)
        {
            entity.isPreviouslyRolling = true;
        }
    }

    /// <summary>
    /// Blocks movement, attack, roll and casting at roll start, then sets facing and the speed
    /// tween.
    /// </summary>
    void StartRoll(GameEntity e)
    {
        e.animationFlags.value |=
            AnimationFlags.CannotMove |
            AnimationFlags.CannotAttack |
            AnimationFlags.CannotRoll |
            AnimationFlags.CannotCastSpell;

        if (e.hasRollCommand)
        {
            // A near-zero roll direction falls back to the current facing direction rather than
            // normalizing a zero vector.
            var dir = e.rollCommand.direction.sqrMagnitude > float.Epsilon
                ? e.rollCommand.direction.normalized
                : e.direction.value;

            // Roll towards roll direction
            e.facing.value = e.direction.value = dir;

            e.RemoveRollCommand();

            // Track roll count
            e.ReplaceRollCount(e.rollCount.value + 1);
        }

        // Any pending position tween is removed so it does not fight the roll's speed tween.
        if (e.hasPositionTween)
        {
            e.RemovePositionTween();
        }

        CombatHelper.ActivatePassiveEquipmentEffects(e, Ability.ActivationCondition.ON_ROLL_START, null);

        var config = ConfigHelper.GetWeaponConfig(e);

        var startSpeed = config.roll.startSpeed;
        var endSpeed = config.roll.endSpeed;

        if (e.hasAdvancedStatModifiers)
        {
            // The dodge distance multiplier scales both ends of the speed curve, so the curve
            // shape stays the same.
            startSpeed *= e.advancedStatModifiers.value.GetStatAsMultiplier(AdvancedStatType.DODGE_DISTANCE_PERCENTAGE_ADJUSTMENT);
            endSpeed *= e.advancedStatModifiers.value.GetStatAsMultiplier(AdvancedStatType.DODGE_DISTANCE_PERCENTAGE_ADJUSTMENT);
        }

        // An inactive entity still gets the flags but no movement.
        if (!e.isInactive)
        {
            // Starts speed tween, recorded by normalised time
            e.ReplaceSpeedTween(startSpeed, endSpeed, config.roll.duration, config.roll.ease, 0f);
        }

    }

    #region Animation Event Controlled Functions
    private void Roll_SpellCastPhase(GameEntity e)
    {
        // Remove cannot cast spell flag
        e.animationFlags.value &= ~AnimationFlags.CAN_CAST_SPELL_MASK;
    }

    private void Roll_AttackPhase(GameEntity e)
    {
        // Remove cannot attack flag
        e.animationFlags.value &= ~AnimationFlags.CAN_ATTACK_MASK;
    }

    private void Roll_MultiRollPhase(GameEntity e)
    {
        GameConfig gameConfig = AddressableSingletonScriptableObject<GameConfig>.Instance;

        // A development-config switch that lets the roll be re-triggered before the roll ends.
        if (gameConfig.development.enableMultiRoll)
        {
            // Roll flags, control when the player can roll when hold down the roll button
            e.animationFlags.value &= ~AnimationFlags.CAN_ROLL_MASK;
        }
    }

    private void Roll_DashAttackPhase(GameEntity e)
    {

        GameConfig gameConfig = AddressableSingletonScriptableObject<GameConfig>.Instance;

        // Dash attack is granted only in developer mode with its unlock flag set.
        if (gameConfig.development.enableDeveloperMode && gameConfig.development.unlockFlags.HasFlag(UnlockFlags.DashAttack))
        {
            e.animationFlags.value |= AnimationFlags.CanDashAttack;
        }
    }

    /// <summary>
    /// Runs every frame during the attack phase. A weapon swap queued mid-roll blocks attacking
    /// again.
    /// </summary>
    private void UpdateRollAttackPhase(GameEntity e)
    {
        if (e.hasSwapWeaponCommand)
        {
            e.animationFlags.value |= AnimationFlags.CannotAttack;
        }
    }

    /// <summary>
    /// Ends roll control early. It clears the blocks, resets the roll bools and fires roll-end
    /// passives. The state itself may keep playing.
    /// </summary>
    private void Roll_MovePhase(GameEntity e)
    {
        // Remove movement and attack flags
        e.animationFlags.value &= ~AnimationFlags.CAN_ROLL_MASK;
        e.animationFlags.value &= ~AnimationFlags.CAN_MOVE_MASK;
        e.animationFlags.value &= ~AnimationFlags.CAN_ATTACK_MASK;
        e.animationFlags.value &= ~AnimationFlags.CAN_CAST_SPELL_MASK;

        e.animator.value.SetBool(AnimatorHash.IsRolling, false);
        e.animator.value.SetBool(AnimatorHash.DoubleRoll, false);

        // Resetting player movement flags
        e.isRolling = false;

        // To determine whether the player should resume the movement ability after exiting the roll state
        movePhaseFinished = true;

        // Activating passive equipment effects which activate at roll end
        CombatHelper.ActivatePassiveEquipmentEffects(e, Ability.ActivationCondition.ON_ROLL_END, null);
    }

    private void Roll_DashAttackCancelPhase(GameEntity e)
    {
        // Remove dash attack flag
        e.animationFlags.value &= ~AnimationFlags.CanDashAttack;
    }

    /// <summary>
    /// Invulnerability lasts from this event until RemoveInvulnerability or state exit, whichever
    /// comes first.
    /// </summary>
    private void Roll_StartInvulnerability(GameEntity e)
    {
        e.animationFlags.value |=
            AnimationFlags.CannotGetHit |
            AnimationFlags.CannotGetKnockback |
            AnimationFlags.CannotTakeDamage;
    }

    private void Roll_RemoveInvulnerability(GameEntity e)
    {
        e.animationFlags.value &= ~(AnimationFlags.CAN_TAKE_DAMAGE_MASK | AnimationFlags.CAN_GET_HIT_MASK | AnimationFlags.CAN_GET_KNOCKBACK_MASK);
    }
    #endregion

    void ResetAnimationFlags(GameEntity e)
    {
        e.animationFlags.value &= ~(
            AnimationFlags.CAN_MOVE_MASK |
            AnimationFlags.CAN_ATTACK_MASK |
            AnimationFlags.CAN_ROLL_MASK |
            AnimationFlags.CanDashAttack |
            AnimationFlags.CAN_GET_HIT_MASK |
            AnimationFlags.CAN_GET_KNOCKBACK_MASK |
            AnimationFlags.CAN_TAKE_DAMAGE_MASK |
            AnimationFlags.CAN_CAST_SPELL_MASK);
    }
}

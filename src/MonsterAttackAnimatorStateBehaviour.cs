/*
 * A state machine behaviour on a monster's attack animator state that drives the attack's timing
 * from the clip's animation event times. On entry it reads the times of Attack_Start,
 * Attack_DoHit, Attack_PreHit, Attack_PostHit and StopVFXSpawn, locks the entity with
 * StartAttackPhase, and stores scaled durations on attackAnimation for
 * MonsterAnimationEventBehaviour's jump and charge tweens. Each update turns elapsed time into
 * animationProgress toward the hit, resets the attack after the hit or PostHit, and steps a
 * multi-attack sequence through selectedMainAttack. On exit it either queues the next sequence
 * attack or restores flags, layer, facing, cooldown and the nav agent.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using Entitas.Unity;
using UnityEngine.AI;

public class MonsterAttackAnimatorStateBehaviour : StateMachineBehaviour
{
    /// <summary>
    /// Counts every event in the clip, not only the attack events.
    /// </summary>
    int numberOfPhases = 0;
    /// <summary>
    /// These times are in raw clip seconds, before any speed scaling.
    /// </summary>
    float attackAnimationHitTime = 0;
    float attackAnimationPreHitTime = 0;
    float attackAnimationPostHitTime = 0;
    /// <summary>
    /// Set when the clip has a StopVFXSpawn event, which makes OnStateExit stop the SpawnVFX
    /// component.
    /// </summary>
    bool hasSpawnVfxStop = false;
    float spawnStopVfxTime = 0;

    /// <summary>
    /// True while the current attack belongs to a chain with configs still left in
    /// selectedMainAttack.
    /// </summary>
    bool sequence;
    /// <summary>
    /// Ensures the next attack in a chain is selected at most once per state entry.
    /// </summary>
    bool sequenceTriggered;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity gameEntity = (GameEntity)animator.gameObject.GetEntityLink().entity;
        gameEntity.isAttacking = true;

        sequence = false;
        sequenceTriggered = false;

        // During a transition into this state the current clip still belongs to the previous
        // state, so the next clip is read instead.
        AnimationClip clip = (animator.IsInTransition(layerIndex) ? animator.GetNextAnimatorClipInfo(layerIndex) : animator.GetCurrentAnimatorClipInfo(layerIndex))[0].clip;
        var events = clip.events;

        float attackAnimationStartTime = -1f;
        // reset
        attackAnimationPostHitTime = 0;
        attackAnimationPreHitTime = 0;
        attackAnimationHitTime = 0;

        numberOfPhases = events.Length;
        for (int i = 0; i < numberOfPhases; i++)
        {
            if (events[i].functionName == "Attack_Start")
            {
                attackAnimationStartTime = events[i].time;
            }
            else if (events[i].functionName == "Attack_DoHit")
            {
                attackAnimationHitTime = events[i].time;
            }
            else if (events[i].functionName == "Attack_PreHit")
            {
                attackAnimationPreHitTime = events[i].time;
            }
            else if (events[i].functionName == "Attack_PostHit")
            {
                attackAnimationPostHitTime = events[i].time;
            }
            else if (events[i].functionName == "StopVFXSpawn")
            {
                hasSpawnVfxStop = true;
                spawnStopVfxTime = events[i].time;
            }
        }

        StartAttackPhase(gameEntity);

        gameEntity.animationProgress.value = 0;

        float preAttackDuration = 0;
        // An Attack_Start event at time 0, or no such event, falls back to the hit time.
        if (attackAnimationStartTime > 0)
        {
            preAttackDuration = attackAnimationStartTime;
        }
        else
        {
            preAttackDuration = attackAnimationHitTime;
        }

        // Converts clip seconds to real seconds. For example, Attack_Start at 0.3s with
        // speedMultiplier 1 and animator speed 2 gives 0.15s.
        gameEntity.attackAnimation.preAttackDuration = preAttackDuration / stateInfo.speedMultiplier / animator.speed;
        if (attackAnimationPreHitTime > 0 && attackAnimationStartTime >= 0)
        {
            // This value is unscaled. A nonzero value makes Attack_Start in
            // MonsterAnimationEventBehaviour skip its own computation.
            gameEntity.attackAnimation.duringAttack = (attackAnimationPreHitTime - attackAnimationStartTime);
        }
        // For example, a 1.0s clip with the hit at 0.6s at speed 1 gives 0.4s. Attack_DoHit uses
        // this for the CHARGE tween.
        gameEntity.attackAnimation.postAttackDuration = (clip.length - attackAnimationHitTime) / stateInfo.speedMultiplier / animator.speed;

        if (float.IsInfinity(stateInfo.length))
        {
            Debug.Log("Infinity length");
        }

        // The agent stops moving the transform for the whole attack. The non-sequence exit path
        // restores it.
        gameEntity.navMeshAgent.value.updatePosition = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // A speed of 0 would divide by zero in the offsets below, so a paused animator is skipped.
        if (animator.speed == 0)
        {
            return;
        }

        GameEntity gameEntity = (GameEntity)animator.gameObject.GetEntityLink().entity;
        if (gameEntity == null)
        {
            return;
        }

        //The animationProgress implies the state of the animation played, based on normalizedTime * length

        float normalizedTimeOffset = attackAnimationHitTime / stateInfo.speedMultiplier / animator.speed;

        // Progress reaches 1 when the elapsed state time equals the scaled hit time.
        float progress = (stateInfo.normalizedTime * stateInfo.length) / normalizedTimeOffset;

        gameEntity.animationProgress.value = Mathf.Clamp01(progress);

        // trigger after heading through PostHit
        if (progress >= 1f && gameEntity.isAttacking)
        {
            var aiEntity = (AIEntity)Contexts.sharedInstance.aI.GetEntityWithGameEntity(gameEntity);
            if (aiEntity == null)
            {
                return;
            }

            var primaryAttack = aiEntity.selectedMainAttack;

            // if current Attack not same size as Attack List in primary attack then trigger sequence
            if (primaryAttack.currentAttack < primaryAttack.value.configs.Count)
            {
                sequence = true;
                animator.SetBool(AnimatorHash.IsSequence, true);
            }

            // if not sequence replace Attack anim bool 
            if (!sequence)
            {
                animator.SetBool(AnimatorHash.IsSequence, false);
                gameEntity.isAttacking = false;

                // A non-charging attack is reset 0.2s later through a DOTween sequence. A charging
                // attack waits for PostHit or exit instead.
                if (!gameEntity.isChargingAttack)
                {
                    var sequenceReset = DOTween.Sequence();
                    sequenceReset.SetDelay(0.2f);
                    sequenceReset.AppendCallback(() => {
                        ResetAttack(gameEntity);
                    });
                }
            }
        }

        // trigger AFTER postHit, ending Attack state
        float postProgress = 0;
        // Without an Attack_PostHit event, postProgress stays 0 and the block below never runs.
        if (attackAnimationPostHitTime > 0)
        {
            postProgress = (stateInfo.normalizedTime * stateInfo.length / (attackAnimationPostHitTime / stateInfo.speedMultiplier / animator.speed));
        }

        // Needs isCombatChecked from elsewhere, and clears it afterwards so the reset runs once.
        if (postProgress >= 1f && gameEntity.isCombatChecked)
        {
            if (gameEntity.isChargingAttack)
            {
                gameEntity.animationFlags.value |= AnimationFlags.CannotMove;
            }
            gameEntity.isChargingAttack = false;
            ResetAttack(gameEntity);
            gameEntity.isCombatChecked = false;
        }

        // When the clip has played through once, the next attack in the chain is selected, at most
        // once per entry.
        if (sequence && !sequenceTriggered && stateInfo.normalizedTime >= 1f)
        {
            // we've reached the max Attacks for the sequence, finish the sequence
            var aiEntity = (AIEntity)Contexts.sharedInstance.aI.GetEntityWithGameEntity(gameEntity);
            var primaryAttack = aiEntity.selectedMainAttack;
            if (primaryAttack.currentAttack >= primaryAttack.value.configs.Count)
            {
                sequence = false;
                animator.SetBool(AnimatorHash.IsSequence, false);
                return;
            }

            // trigger Attack for next Attack state
            sequenceTriggered = true;
            // The config at currentAttack becomes the selected attack, and the index then moves to
            // the following one.
            aiEntity.ReplaceSelectedAttack(primaryAttack.value.configs[primaryAttack.currentAttack]);
            primaryAttack.currentAttack++;
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!UnityEntitasHelper.GetSpecificEntity(animator.gameObject, out GameEntity gameEntity))
        {
            return;
        }

        if (gameEntity.hasAttackTint)
        {
            // Fades out the tint that TintUnit recorded for ADD tints, over 0.15s.
            gameEntity.ReplaceTint(TintType.REMOVE, gameEntity.attackTint.color, 0.15f);
            gameEntity.RemoveAttackTint();
        }

        if (hasSpawnVfxStop)
        {
            SpawnVFX spawnVfx = animator.gameObject.GetComponent<SpawnVFX>();
            if (spawnVfx != null)
            {
                spawnVfx.StopVFXSpawn();
            }
        }

        // A killed entity drops its chain and skips the reset.
        if (gameEntity.isKilled)
        {
            sequence = false;
        }
        else
        {
            ResetAttack(gameEntity);
        }

        if (gameEntity.isChargingAttack)
        {
            gameEntity.isCombatChecked = false;
            gameEntity.animationFlags.value |= AnimationFlags.CannotMove;
        }

        gameEntity.isAttackDoHit = false;

        if (sequence)
        {
            // Set Up Next Attack State
            if (!sequenceTriggered)
            {
                var aiEntity = (AIEntity)Contexts.sharedInstance.aI.GetEntityWithGameEntity(gameEntity);
                Debug.Log(gameEntity);
                if (aiEntity != null)
                {
                    var primaryAttack = aiEntity.selectedMainAttack;
                    aiEntity.ReplaceSelectedAttack(primaryAttack.value.configs[primaryAttack.currentAttack]);
                    primaryAttack.currentAttack++;
                }
            }
        }
        else
        {
            // Restores the unit's override controller when it has one.
            if (gameEntity.unitConfig.value.overrideController != null)
            {
                animator.runtimeAnimatorController = gameEntity.unitConfig.value.overrideController;
            }

            gameEntity.isAttacking = false;

            // Clears every flag that StartAttackPhase and the invulnerability handlers set.
            ResetAnimationFlags(gameEntity);

            if (gameEntity.hasCollider)
            {
                // Undoes NoAutoCollisionsLayer set by Attack_StartInvulnerability.
                gameEntity.collider.value.gameObject.layer = Constants.LayerMask.EnemyLayer;
            }

            var contextAI = Contexts.sharedInstance.aI;
            var aiEntity = (AIEntity)Contexts.sharedInstance.aI.GetEntityWithGameEntity(gameEntity);
            if (aiEntity != null)
            {
                //LookAt
                if (aiEntity.targetGameEntity.value != null)
                {
                    var lookDirection = (aiEntity.targetGameEntity.value.transform.value.position - gameEntity.transform.value.position).normalized;
                    if (!gameEntity.animationFlags.value.HasFlag(AnimationFlags.CannotChangeFacing)
                        && !gameEntity.isFreezeFacing)
                    {
                        if (gameEntity.isXAxisOnly)
                        {
                            gameEntity.facing.value = new Vector3(lookDirection.x, 0, 0);
                        }
                        else
                        {
                            gameEntity.facing.value = lookDirection;
                        }
                    }
                }

                //Reset cooldown
                contextAI.GetAttackState(gameEntity, aiEntity.selectedMainAttack.value).ReplaceCooldown(aiEntity.selectedMainAttack.value.cooldown);
            }

            gameEntity.isChargingAttack = false;

            if (gameEntity.hasCurrentChargerAttackEntities)
            {
                gameEntity.currentChargerAttackEntities.dictionary.Clear();
            }

            if (gameEntity.hasMeleeAttackCommand)
            {
                gameEntity.RemoveMeleeAttackCommand();
            }
            NavMeshAgent navMesh = gameEntity.navMeshAgent.value;

            // nextPosition is synced to the transform so the agent resumes from wherever the
            // tweens left the body.
            navMesh.updatePosition = true;
            navMesh.speed = gameEntity.unitConfig.value.moveSpeed * GameplayHelper.GetEntitySpeedModifier(gameEntity);
            navMesh.nextPosition = gameEntity.transform.value.position;
        }

    }
    /// <summary>
    /// Clears the attack and knockback locks, and clears the flinch lock unless the NOATTACKFLINCH
    /// trait is set. It also refills recovery. CannotMove stays set here. The AI entity's attack
    /// selection is cleared so a new attack can be chosen.
    /// </summary>
    private void ResetAttack(GameEntity e)
    {
        var aiEntity = (AIEntity)Contexts.sharedInstance.aI.GetEntityWithGameEntity(e);

        e.animationFlags.value &= ~(AnimationFlags.CannotAttack | AnimationFlags.CannotGetKnockback);

        if (!e.monsterTrait.traits.HasFlag(MonsterTraitsTypes.NOATTACKFLINCH))
        {
            e.animationFlags.value &= ~(AnimationFlags.CannotFlinch);
        }

        e.recovery.stat = e.recovery.recoveryAmt;
        e.recovery.elapsed = 0;

        // Within a chain the entity stays attacking between steps.
        if (!sequence)
        {
            e.isAttacking = false;
        }

        if (aiEntity == null)
        {
            return;
        }

        if (aiEntity.hasSelectedAttack)
        {
            aiEntity.RemoveSelectedAttack();
        }

        if (aiEntity.hasMonsterMainAttack)
        {
            aiEntity.RemoveMonsterMainAttack();
        }

        aiEntity.isExecutingAttackState = false;
    }

    private void StartAttackPhase(GameEntity e)
    {
        // Locks movement, attacking, knockback and flinching for the whole attack. ResetAttack and
        // ResetAnimationFlags lift these locks.
        e.animationFlags.value |= AnimationFlags.CannotMove | AnimationFlags.CannotAttack | AnimationFlags.CannotGetKnockback | AnimationFlags.CannotFlinch;
    }

    private void ResetAnimationFlags(GameEntity e)
    {
        e.animationFlags.value &= ~(AnimationFlags.CannotFlinch | AnimationFlags.CannotAttack | AnimationFlags.CannotMove | AnimationFlags.CannotGetKnockback | AnimationFlags.CannotGetHit | AnimationFlags.CannotTakeDamage | AnimationFlags.CannotChangeFacing);
    }
}

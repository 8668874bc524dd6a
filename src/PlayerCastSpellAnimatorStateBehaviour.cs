/*
 * Runs a player spell cast through the base class's weapon-attack phase machinery, swapping in
 * spell-specific targeting and charge. Entry locks spell casting and rolling, turns the entity
 * toward a queued spell command's direction and marks that command processed, then runs the base
 * entry, which calls the overrides below for facing and charge. Targeting searches a vertical
 * capsule of spellAutoAimRange, and the charge distance comes from the equipped spell's level
 * config, scaled by how the player was moving. Exit runs the base cleanup, then unlocks casting,
 * stops any charge tween and clears the moving-state markers.
 */
using System;
using UnityEngine;
using Rewired;
using Entitas.Unity;
using UnityEngine.AI;
using UnityEngine.Rendering;
using ProjectStar;

public class PlayerCastSpellAnimatorStateBehaviour : PlayerAttackAnimatorStateBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var e = animator.gameObject.GetEntityLink().entity as GameEntity;
        e.animationFlags.value |= AnimationFlags.CannotCastSpell;
        e.animationFlags.value |= AnimationFlags.CannotRoll;
        if (e.hasSpellCommand)
        {
            // A nonzero spell command direction wins; the command is only marked processed, not
            // removed.
            var direction = e.spellCommand.direction.sqrMagnitude > float.Epsilon ? e.spellCommand.direction.normalized : e.direction.value;
            e.facing.value = e.direction.value = direction;
            e.spellCommand.processed = true;
        }
        
        // Runs after the spell direction is set, so base targeting starts from it.
        base.OnStateEnter(animator, stateInfo, layerIndex);
    }
    
    /// <summary>
    /// Turns the entity toward a spell auto-aim target; unlike the base it computes no charge
    /// distance.
    /// </summary>
    protected override void GetAttackFacingDirection(GameEntity e, AnimatorStateInfo stateInfo)
    {
        var position = e.transform.value.position;
        var direction = e.direction.value;
        var spellSlot = e.animator.value.GetInteger(AnimatorHash.CastSpellSlot);
        var spell = e.equippedSpells.value.GetSpellFromSpellSlot(spellSlot);
        // With no spell, spell config or charge config, facing keeps the spell command's direction
        // and no side-scrolling adjustment runs.
        if (spell == null || spell.spellConfig == null)
        {
            return;
        }
        if (spell.spellLevelConfig.chargeConfig == null) return;

        var inputAxis = Contexts.sharedInstance.input.GetEntityWithInputAxis(e.playerId.value).inputAxis;
        var inputVector = new Vector2(inputAxis.x, inputAxis.y);
        var hitBuffer = enemyHitBuffer;
        var hitCount = 0;

        if (inputVector.sqrMagnitude > Constants.EPSILON) 
        {
            // The capsule spans from 10 units below to 10 above the player with radius
            // spellAutoAimRange, so targets across that whole height band count.
            hitCount = Physics.OverlapCapsuleNonAlloc(position + new Vector3(0, -10f, 0), position + new Vector3(0, 10f, 0), AddressableSingletonScriptableObject<GameConfig>.Instance.player.spellAutoAimRange, enemyHitBuffer, Constants.LayerMask.PlayerAttackables, QueryTriggerInteraction.Collide);
            var NPCcount = FilterNPCs(e, ref hitCount, enemyHitBuffer);
            var destructibleCount = 0;
            // Non-aggroed entities are also set aside in this branch, so only in-combat and
            // non-entity colliders stay in the main set.
            destructibleCount = FilterNonAggroedTargets(e, ref hitCount, enemyHitBuffer);
            FilterDestructiblesNotInAngle(e, ref hitCount, enemyHitBuffer);
            // If nothing remains, non-aggroed targets and then NPCs are tried, each kept only
            // within autoAimAngle of facing or when in combat.
            if (hitCount == 0)
            {
                FilterAngle(e, ref destructibleCount, nonAggroedBuffer);
                if (destructibleCount > 0)
                {
                    hitCount = destructibleCount;
                    hitBuffer = nonAggroedBuffer;
                }
                else 
                {
                    FilterAngle(e, ref NPCcount, npcBuffer);
                    if (NPCcount > 0)
                    {
                        hitCount = NPCcount;
                        hitBuffer = npcBuffer;
                    }
                }
            }
        }
        else
        {
            // A zero direction makes every candidate's angle 0, so the choice comes down to
            // horizontal distance.
            direction = Vector3.zero;
            hitCount = Physics.OverlapCapsuleNonAlloc(position + new Vector3(0, -10f, 0), position + new Vector3(0, 10f, 0), AddressableSingletonScriptableObject<GameConfig>.Instance.player.spellAutoAimRange, enemyHitBuffer, Constants.LayerMask.EnemiesIncludingInvincible, QueryTriggerInteraction.Collide);
            hitBuffer = enemyHitBuffer;
            var NPCcount = FilterNPCs(e, ref hitCount, enemyHitBuffer);
            var nonAggroedCount = FilterNonAggroedTargets(e, ref hitCount, enemyHitBuffer);
            FilterLineOfSight(e, ref hitCount, enemyHitBuffer);
            
            if (hitCount == 0)
            {
                // Fallbacks: destructibles inside the configured destructible angle limit and in
                // line of sight, then non-aggroed entities, then NPCs.
                hitCount = PhysicsUtility.PerformSectorQuery(e.transform.value.position, direction, AddressableSingletonScriptableObject<GameConfig>.Instance.player.spellAutoAimRange, AddressableSingletonScriptableObject<GameConfig>.Instance.player.destructibleAutoAimAngleLimit, 10f, PhysicsUtility.TemporaryResults, Constants.LayerMask.Destructible, QueryTriggerInteraction.Collide);
                hitBuffer = PhysicsUtility.TemporaryResults;
                FilterLineOfSight(e, ref hitCount, PhysicsUtility.TemporaryResults);
            }
            
            if (hitCount == 0)
            {
                hitCount = nonAggroedCount;
                hitBuffer = nonAggroedBuffer;
            }
            if (hitCount == 0)
            {
                hitCount = NPCcount;
                hitBuffer = npcBuffer;
            }
        }

        Collider target = null;
        if (hitCount > 0)
        {
            var minAngle = float.PositiveInfinity;
            var minDist = float.PositiveInfinity;
            var approxBackAngle = 360f;
            // Here the entity's moving state, not stick input, decides whether the priority
            // threshold applies from the start.
            var angleThreshold = e.isMoving ? AddressableSingletonScriptableObject<GameConfig>.Instance.player.attackAnglePriorityThreshold : approxBackAngle;
            for (var i = 0; i < hitCount; i++)
            {
                var col = hitBuffer[i];
                // Flattening the offset makes both the angle and the distance horizontal.
                var diff = col.transform.position - position;
                diff.y = 0f;
                var angle = Vector3.Angle(direction, diff);
                var ge = col.gameObject.GetSpecificEntity<GameEntity>();
                if (ge == null)
                {
                    if (angle > 45f) continue;
                }
                else
                {
                    if (!ge.isInCombatMode && angle > 45f) continue;
                    
                    if (angle < AddressableSingletonScriptableObject<GameConfig>.Instance.player.attackAnglePriorityThreshold)
                        angleThreshold = AddressableSingletonScriptableObject<GameConfig>.Instance.player.attackAnglePriorityThreshold;
                }

                var dist = diff.magnitude;
                if (angle < angleThreshold)
                {
                    minAngle = angle;
                    if (dist < minDist)
                    {
                        minDist = dist;
                        target = col;
                    }
                }
                else if (angle < minAngle && angle <= approxBackAngle * 0.5f)
                {
                    minAngle = angle;
                    target = col;
                }
            }

            // Only facing and direction change; no charge distance is derived from the target.
            if (target != null)
            {
                var targetDirection = target.transform.position - position;
                targetDirection.y = 0;
                direction = targetDirection.normalized;
                if (direction.sqrMagnitude > float.Epsilon)
                {
                    e.facing.value = e.direction.value = direction;
                }
            }
        }
        
        // As in the base, side-scrolling without a target flattens facing onto x; a zero result
        // falls back to the remembered side, for direction only.
        if (target == null && Contexts.sharedInstance.game.isSideScrollingMode)
        {
            e.facing.wasFacingBack = false;
            e.facing.value.z = 0f;
            e.facing.value.Normalize();
            e.direction.value = e.facing.value;
            if (e.direction.value.IsAlmostZero())
            {
                e.direction.value = e.facing.wasFacingRight? Vector3.right : Vector3.left;
            }
        }
    }

    /// <summary>
    /// Tweens the entity along e.direction by the spell's charge distance, unscaled by attack
    /// speed. Example: distance 2 with a rolling multiplier of 1.5 charges 3 units.
    /// </summary>
    protected override void DoAttackCharge(GameEntity e, AnimatorStateInfo stateInfo)
    {
        var position = e.transform.value.position;
        var direction = e.direction.value;
        
        var spellSlot = e.animator.value.GetInteger(AnimatorHash.CastSpellSlot);
        var spell = e.equippedSpells.value.GetSpellFromSpellSlot(spellSlot);
        if (spell == null)
        {
            return;
        }
        
        var chargeConfig = spell.spellLevelConfig.chargeConfig;
        if (chargeConfig == null)
        {
            return;
        }

        var distance = chargeConfig.distance;
        if (e.isPreviouslyRolling)
            distance *= AddressableSingletonScriptableObject<GameConfig>.Instance.player.spellChargeRollingDistanceMultiplier;
        else if (e.isPreviouslyRunning)
            distance *= AddressableSingletonScriptableObject<GameConfig>.Instance.player.spellChargeRunningDistanceMultiplier;
        else
            distance *= AddressableSingletonScriptableObject<GameConfig>.Instance.player.spellChargeStandingDistanceMultiplier;
        e.ReplacePositionTween(position, position + direction * distance, chargeConfig.duration, chargeConfig.ease, 0, 0, false, null);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Base exit runs first and, through the ResetAnimationFlags override, also clears
        // CannotCastSpell.
        base.OnStateExit(animator, stateInfo, layerIndex);

        var e = animator.gameObject.GetEntityLink().entity as GameEntity;
        e.animationFlags.value &= ~AnimationFlags.CannotCastSpell;
        
        // Stops a charge still in progress so it does not carry past the cast.
        if (e.hasPositionTween)
            e.RemovePositionTween();
        // Cleared so that a later cast uses the standing multiplier unless they are set again
        // before it.
        e.isPreviouslyRolling = false;
        e.isPreviouslyRunning = false;
    }
    
    protected override void StartAttackRecoveryPhase(GameEntity e)
    {
        base.StartAttackRecoveryPhase(e);
        // Casting is allowed again from the start of recovery, earlier than the reset at exit.
        e.animationFlags.value &= ~AnimationFlags.CannotCastSpell;
    }

    protected override void ResetAnimationFlags(GameEntity e)
    {
        base.ResetAnimationFlags(e);
        e.animationFlags.value &= ~AnimationFlags.CannotCastSpell;
    }
    
    protected override void StartAttackComboCancelPhase(GameEntity e)
    {
        base.StartAttackComboCancelPhase(e);
    }
}

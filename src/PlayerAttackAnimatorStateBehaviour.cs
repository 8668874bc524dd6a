/*
 * Drives a player weapon swing from inside an Animator state. On entry it turns the clip's
 * animation events into a timed list of phases, locks movement and attacking through the entity's
 * animation flags, picks an auto-aim target, turns the player toward it and starts a charge tween.
 * Each update dispatches every phase whose normalized time has passed, in clip order, and then
 * runs the per-frame logic of the current phase. Phase handlers loosen the flags step by step so
 * the swing can be comboed, cancelled into movement or followed by a new attack, and exit clears
 * them all. Targeting shares static collider buffers among the filter helpers and across every
 * instance of this behaviour and its subclasses.
 */
using System;
using Entitas.Unity;
using UnityEngine;
using Rewired;
using UnityEngine.U2D.Animation;
using UnityEngine.Serialization;
using ProjectStar;

public class PlayerAttackAnimatorStateBehaviour : StateMachineBehaviour
{
    /// <summary>
    /// currentAnimationPhase indexes the last phase dispatched; numberOfPhases is the event count
    /// of the clip read on entry.
    /// </summary>
    private int currentAnimationPhase, numberOfPhases;
    /// <summary>
    /// Event function names and their times as fractions of clip length, filled in parallel on
    /// entry; each holds at most 16 entries.
    /// </summary>
    private string[] phaseNames = new string[16];
    private float[] normalizedPhaseTimes = new float[16];
    /// <summary>
    /// Static, so every instance shares them. enemyHitBuffer holds query results, while npcBuffer
    /// and nonAggroedBuffer receive the colliders that FilterNPCs and FilterNonAggroedTargets move
    /// out of a result set, always written from index 0.
    /// </summary>
    protected static Collider[] enemyHitBuffer = new Collider[16];
    protected static Collider[] npcBuffer = new Collider[16];
    protected static Collider[] nonAggroedBuffer = new Collider[16];
    /// <summary>
    /// Per-instance raycast hits for FilterLineOfSight, which only checks whether the count is
    /// nonzero.
    /// </summary>
    private RaycastHit[] buffer = new RaycastHit[8];

    /// <summary>
    /// Angle in degrees from the facing direction that the filters and target selection use to
    /// decide whether a target counts as in front.
    /// </summary>
    public static float autoAimAngle = 45f;

    /// <summary>
    /// overrideAttackCharge is set when the clip carries a DoAttackCharge event, so the charge
    /// starts at that event instead of on entry. The cancel-to-move pair is reset at the
    /// recovery-move phase and advanced each frame within it.
    /// </summary>
    private bool overrideAttackCharge, isPendingCancelToMove;
    private float cancelToMoveElapsed;
    private SwingCode weaponSwingCode;
    private WeaponAttacks.SwingConfig weaponSwingConfig;

    /// <summary>
    /// Distance the charge tween travels along the facing direction; GetAttackFacingDirection sets
    /// it and DoAttackCharge reads it, so facing must be resolved first.
    /// </summary>
    protected float chargeDistance;

    /// <summary>
    /// Set when the animator was forced to update during phase dispatch, telling OnStateUpdate to
    /// stop working on this state for the frame.
    /// </summary>
    private bool exitState;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var e = animator.gameObject.GetSpecificEntity<GameEntity>();
        // Animators whose game object has no GameEntity are ignored entirely.
        if (e == null) return;

        e.isAttacking = true;
        if (e.hasSpeedTween) e.RemoveSpeedTween();

        // Only the first clip on the layer is read, and each of its events becomes a phase.
        // Example: an event at 0.3 s in a 0.6 s clip gets phase time 0.5.
        var animClip = animator.GetCurrentAnimatorClipInfo(layerIndex)[0].clip;
        var animEvents = animClip.events;
        numberOfPhases = animEvents.Length;
        overrideAttackCharge = false;

        for (var i = 0; i < numberOfPhases; i++)
        {
            phaseNames[i] = animEvents[i].functionName;
            normalizedPhaseTimes[i] = animEvents[i].time / animClip.length;
            overrideAttackCharge = overrideAttackCharge || phaseNames[i].Equals(nameof(DoAttackCharge), StringComparison.InvariantCulture);
        }

        // OnStateUpdate never dispatches event 0; StartAttackPhase runs here for the start of the
        // swing instead. Order matters: facing must be resolved before DoAttackCharge reads
        // direction and chargeDistance.
        currentAnimationPhase = 0;
        StartAttackPhase(e, stateInfo);
        GetAttackFacingDirection(e, stateInfo);
        if (!overrideAttackCharge) DoAttackCharge(e, stateInfo);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var e = animator.gameObject.GetSpecificEntity<GameEntity>();
        if (e == null) return;

        exitState = false;
        // Catches up on every phase whose time has passed, so a long frame that skips several
        // events still runs each handler in clip order. Example: times [0, 0.4, 0.7] with
        // normalizedTime jumping from 0.3 to 0.8 dispatches phases 1 and 2 in one call.
        var nextPhase = currentAnimationPhase + 1;
        while (nextPhase < numberOfPhases && stateInfo.normalizedTime > normalizedPhaseTimes[nextPhase])
        {
            switch (phaseNames[nextPhase])
            {
                case nameof(StartAttackRecoveryPhase):
                    StartAttackRecoveryPhase(e);
                    break;
                case nameof(StartAdvancedComboPhase):
                    StartAdvancedComboPhase(e);
                    break;
                case nameof(StartAttackRecoveryMovePhase):
                    StartAttackRecoveryMovePhase(e);
                    break;
                case nameof(StartAttackComboCancelPhase):
                    StartAttackComboCancelPhase(e);
                    break;
                case nameof(DoAttackCharge):
                    DoAttackCharge(e, stateInfo);
                    break;
            }

            // The animator was updated inside the handler and may already be in another state, so
            // currentAnimationPhase is left unadvanced and nothing more runs for this one.
            if (exitState) return;

            currentAnimationPhase = nextPhase;
            nextPhase = currentAnimationPhase + 1;
        }

        // Per-frame work for the phase now in effect; phases without an update handler do nothing
        // here.
        switch (phaseNames[currentAnimationPhase])
        {
            case nameof(StartAttackRecoveryPhase):
                UpdateAttackRecoveryPhase(e);
                break;
            case nameof(StartAttackRecoveryMovePhase):
                UpdateAttackRecoveryMovePhase(e);
                break;
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var e = animator.gameObject.GetSpecificEntity<GameEntity>();
        // Without an entity, only the animator's attacking flag is cleared.
        if (e == null)
        {
            animator.SetBool(AnimatorHash.IsAttacking, false);
            return;
        }

        // Exit undoes entry whichever phase the swing reached: attack and shield-block state and
        // the block freeze are dropped, and ResetAnimationFlags lifts every lock and combo window.
        e.isAttacking = false; 
        e.isShieldBlocking = false;
        if (e.hasBlockFreezeDuration)
            e.RemoveBlockFreezeDuration();
        ResetAnimationFlags(e);
    }

    #region Phase Functions

    private void StartAttackPhase(GameEntity e, AnimatorStateInfo stateInfo)
    {
        // Both locks stay until later phases lift them; CanCombo opens only when the weapon has
        // another swing after this one.
        e.animationFlags.value |= AnimationFlags.CannotMove | AnimationFlags.CannotAttack;
        if (!ConfigHelper.GetWeaponConfig(e).attacks.IsLastSwing(GetWeaponSwingCode(stateInfo)))
            e.animationFlags.value |= AnimationFlags.CanCombo;
        if (e.hasAttackCommand)
        {
            // A nonzero direction on the queued attack command wins. The command is removed here,
            // so UpdateAnimatorImmediatelyIfPlayerAttacking later reacts only to a command queued
            // after this point.
            var direction = e.attackCommand.direction.sqrMagnitude > float.Epsilon ? e.attackCommand.direction.normalized : e.direction.value;
            e.facing.value = e.direction.value = direction;
            e.RemoveAttackCommand();
        }
    }

    /// <summary>
    /// Chooses an auto-aim target and points the entity at it, sizing chargeDistance to close the
    /// gap. A physics query gathers candidates, the filters sort them into enemies, non-aggroed
    /// entities and NPCs, and the groups are tried in a fixed order of preference; the result is
    /// written to e.direction and e.facing.
    /// </summary>
    protected virtual void GetAttackFacingDirection(GameEntity e, AnimatorStateInfo stateInfo)
    {
        weaponSwingCode = GetWeaponSwingCode(stateInfo);
        weaponSwingConfig = ConfigHelper.GetWeaponSwingConfig(e, weaponSwingCode);
        var chargeConfig = weaponSwingConfig.charge;
        var weaponConfig = ConfigHelper.GetWeaponConfig(e);

        var position = e.transform.value.position;
        var direction = e.direction.value;
        var scaleMultiplier = 1f;
        // The model size multiplier scales the search radius and every distance derived below.
        if (e.hasAdvancedStatModifiers)
            scaleMultiplier = e.advancedStatModifiers.value.GetStatAsMultiplier(AdvancedStatType.MODEL_SIZE_PERCENTAGE_ADJUSTMENT);
        // Default charge from the swing config, or 0 without one; replaced below when a target is
        // found.
        chargeDistance = chargeConfig ? chargeConfig.distance : 0;

        var inputAxis = Contexts.sharedInstance.input.GetEntityWithInputAxis(e.playerId.value).inputAxis;
        var inputVector = new Vector2(inputAxis.x, inputAxis.y);
        var hitBuffer = enemyHitBuffer;
        var hitCount = 0;

        // With directional input the query covers all attackable layers. Non-NPC results stay
        // unless they are destructibles outside autoAimAngle or, for ranged weapons, out of line
        // of sight.
        if (inputVector.sqrMagnitude > Constants.DIRECTIONAL_ATTACK_INPUT_AXIS_MIN)
        {
            hitCount = PhysicsUtility.PerformSectorQuery(position, direction, weaponConfig.autoAimDistance * scaleMultiplier, 360f, 10f, enemyHitBuffer, Constants.LayerMask.PlayerAttackables, QueryTriggerInteraction.Collide);
            var NPCcount = FilterNPCs(e, ref hitCount, enemyHitBuffer);
            var destructibleCount = 0;
            FilterDestructiblesNotInAngle(e, ref hitCount, enemyHitBuffer);
            if (weaponConfig.weaponType.IsRangedWeapon())
                FilterLineOfSight(e, ref hitCount, enemyHitBuffer);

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
                    // NPC-type colliders act as a fallback, kept only within autoAimAngle of
                    // facing or when in combat mode.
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
            // Without input, enemies anywhere in the circle are candidates; NPCs and non-aggroed
            // entities are set aside for later fallbacks.
            hitCount = PhysicsUtility.PerformCircleQuery(position, weaponConfig.autoAimDistance * scaleMultiplier, 10f, enemyHitBuffer, Constants.LayerMask.EnemiesIncludingInvincible, QueryTriggerInteraction.Collide);
            hitBuffer = enemyHitBuffer;
            var NPCcount = FilterNPCs(e, ref hitCount, enemyHitBuffer);
            var nonAggroedCount = FilterNonAggroedTargets(e, ref hitCount, enemyHitBuffer);

            // A zero direction makes Vector3.Angle return 0 for every candidate, so the selection
            // below comes down to distance.
            if (hitCount > 0) direction = Vector3.zero;
            else FilterAngle(e, ref hitCount, enemyHitBuffer);
            if (weaponConfig.weaponType.IsRangedWeapon())
                FilterLineOfSight(e, ref hitCount, enemyHitBuffer);

            // Fallback order when no enemy remains: destructibles near facing, then non-aggroed
            // entities, then NPCs. Direction goes back to the entity's own so that angles are
            // meaningful again.
            if (hitCount == 0)
            {
                direction = e.direction.value;
                hitCount = PhysicsUtility.PerformCircleQuery(position, weaponConfig.autoAimDistance * scaleMultiplier, 10f, PhysicsUtility.TemporaryResults, Constants.LayerMask.Destructible, QueryTriggerInteraction.Collide);
                hitBuffer = PhysicsUtility.TemporaryResults;
                if (weaponConfig.weaponType.IsRangedWeapon())
                    FilterLineOfSight(e, ref hitCount, PhysicsUtility.TemporaryResults);
                FilterAngle(e, ref hitCount, PhysicsUtility.TemporaryResults);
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
            // Without input, a threshold of 360 lets every candidate into the nearest-distance
            // rule; with input it starts at the configured priority threshold.
            var angleThreshold = inputVector.sqrMagnitude > Constants.DIRECTIONAL_ATTACK_INPUT_AXIS_MIN ? AddressableSingletonScriptableObject<GameConfig>.Instance.player.attackAnglePriorityThreshold : approxBackAngle;
            for (var i = 0; i < hitCount; i++)
            {
                var col = hitBuffer[i];
                var angle = Vector3.Angle(direction, col.transform.position - position);
                var ge = col.gameObject.GetSpecificEntity<GameEntity>();
                // Colliders with no entity, and entities not in combat, are skipped beyond
                // autoAimAngle; an in-combat entity is considered at any angle and narrows the
                // threshold when close to the facing direction.
                if (ge == null)
                {
                    if (angle > autoAimAngle) continue;
                }
                else
                {
                    if (!ge.isInCombatMode && angle > autoAimAngle) continue;
                    if (angle < AddressableSingletonScriptableObject<GameConfig>.Instance.player.attackAnglePriorityThreshold)
                        angleThreshold = AddressableSingletonScriptableObject<GameConfig>.Instance.player.attackAnglePriorityThreshold;
                }

                var diff = col.transform.position - position;
                var dist = diff.magnitude;
                // Inside the threshold the nearest candidate is kept; outside it the candidate
                // with the smallest angle is kept. Example with threshold 30: targets at 10° and 6
                // m and at 20° and 4 m are both inside, so the 4 m one wins.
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

            if (target != null)
            {
                var cc = e.characterController.value;
                var targetDirection = target.transform.position - position;
                targetDirection.y = 0;
                var distance = targetDirection.magnitude;
                direction = targetDirection.normalized;

                // Travel distance is the gap between the two collider surfaces: centre distance
                // minus this controller's radius and the target's capsule or sphere radius, each
                // scaled. Example: 5 m apart, radii 0.5 and 0.5, scales 1, gives 4.
                var travelDistance = distance - cc.radius * cc.transform.lossyScale.y * scaleMultiplier;
                if (target is CapsuleCollider c) travelDistance -= c.radius * target.transform.lossyScale.y;
                else if (target is SphereCollider s) travelDistance -= s.radius * target.transform.lossyScale.y;

                // Melee weapons bound the charge by a magnet distance (per-swing override, else
                // per weapon) instead of the swing's own charge distance.
                var chargeBound = chargeDistance;
                if (weaponConfig.weaponType.IsMeleeWeapon())
                {
                    if (weaponSwingConfig.overrideMagnetChargeDistance) chargeBound = weaponSwingConfig.newMagnetChargeDistance;
                    else chargeBound = weaponConfig.magneticChargeDistance;
                }
                chargeBound *= scaleMultiplier;
                // Travel is clamped to plus or minus the bound's size, and a negative bound flips
                // the sign so the charge goes backwards. Example: travel 4 with bound 3 gives 3;
                // with bound -3 it gives -3.
                chargeDistance = Mathf.Clamp(travelDistance, -Mathf.Abs(chargeBound), Mathf.Abs(chargeBound));
                if (chargeBound < 0) chargeDistance *= -1;

                // With a forward bound, a target already closer than contact gives 0 instead of a
                // step back. Example: travel -0.2 with bound 3 gives 0.
                if (chargeDistance < 0 && chargeBound > 0) chargeDistance = 0;

                if (direction.sqrMagnitude > float.Epsilon)
                {
                    var f = e.facing;
                    e.direction.value = f.value = direction.normalized;
                    // wasFacingRight keeps its old value when the new direction has no x
                    // component.
                    e.facing.wasFacingRight = Mathf.Approximately(e.direction.value.x, 0.0f) ? e.facing.wasFacingRight : e.facing.value.x > 0;
                }
            }
        }

        // In side-scrolling mode without a target, facing is flattened onto the x axis, and a
        // facing with no x left falls back to the remembered side.
        if (target == null && Contexts.sharedInstance.game.isSideScrollingMode)
        {
            e.facing.wasFacingBack = false;
            e.facing.value.z = 0f;
            e.facing.value.Normalize();
            if (Mathf.Abs(e.facing.value.x) < Constants.EPSILON)
                e.facing.value = e.facing.wasFacingRight ? Vector3.right : Vector3.left;
            e.direction.value = e.facing.value;
        }

        // A gun whose current ammo value is 0 does not charge.
        if (weaponConfig.weaponType == WeaponType.GUNS && e.hasGunAmmo && e.gunAmmo.value.currValue == 0) chargeDistance = 0f;
    }

    /// <summary>
    /// Starts a position tween from the current position along e.direction by chargeDistance, using
    /// the weaponSwingConfig that GetAttackFacingDirection stored; without a charge config nothing
    /// moves. Example: duration 0.2 s with an attack speed multiplier of 1.25 gives 0.16 s.
    /// </summary>
    protected virtual void DoAttackCharge(GameEntity e, AnimatorStateInfo stateInfo)
    {
        var chargeConfig = weaponSwingConfig.charge;
        var position = e.transform.value.position;
        var direction = e.direction.value;
        if (chargeConfig == null) return;
        var duration = chargeConfig.duration;
        if (e.hasAdvancedStatModifiers)
            duration /= e.advancedStatModifiers.value.GetStatAsMultiplier(AdvancedStatType.ATTACKSPEED_PERCENTAGE_ADJUSTMENT);
        e.ReplacePositionTween(position, position + direction * chargeDistance, duration, chargeConfig.ease, 0, 0, false, null);
    }

    protected virtual void StartAttackRecoveryPhase(GameEntity e)
    {
        if (!e.hasSwapWeaponCommand) e.animationFlags.value &= ~AnimationFlags.CanCombo; // doesn't prevent swapping weapons
        // Checked at the start of recovery so that a queued attack can leave the swing at once.
        UpdateAnimatorImmediatelyIfPlayerAttacking(e);
    }

    private void UpdateAnimatorImmediatelyIfPlayerAttacking(GameEntity e)
    {
        // CannotAttack is set on entry, and within this behaviour only StartAttackComboCancelPhase
        // clears it before exit, so this fires only after that phase unless other code lifts the
        // lock.
        bool playerIsAttackingAnimation = e.hasAttackCommand && !e.isInactive && !e.animationFlags.value.HasFlag(AnimationFlags.CannotAttack);
        if (playerIsAttackingAnimation)
        {
            e.animator.value.SetBool(AnimatorHash.IsAttacking, playerIsAttackingAnimation);
            // Update(0) makes the animator evaluate the IsAttacking transition now instead of next
            // frame; exitState then stops OnStateUpdate from running further phases of the old
            // state.
            e.animator.value.Update(0f);
            exitState = true;
        }
    }

    private void UpdateAttackRecoveryPhase(GameEntity e)
    {
        // A pending weapon swap blocks new attacks for the rest of recovery.
        if (e.hasSwapWeaponCommand)
            e.animationFlags.value |= AnimationFlags.CannotAttack;
    }

    private void UpdateAttackRecoveryMovePhase(GameEntity e)
    {
        var player = ReInput.players.GetPlayer(e.playerId.value);
        // Rewired reports how long each of axes 0 and 1 has been continuously active.
        var timeActiveX = player.GetAxisTimeActive(0);
        var timeActiveY = player.GetAxisTimeActive(1);

        bool playerInputMovement = false;
        // Movement counts as just started only while some axis is active and both active times are
        // under axisJustActiveTime. With no input, or with input held longer than that, CannotMove
        // is lifted at once.
        if (timeActiveX > 0 || timeActiveY > 0)
            playerInputMovement = timeActiveX < AddressableSingletonScriptableObject<GameConfig>.Instance.player.axisJustActiveTime && timeActiveY < AddressableSingletonScriptableObject<GameConfig>.Instance.player.axisJustActiveTime;

        if (!playerInputMovement) e.animationFlags.value &= ~AnimationFlags.CannotMove;

        // Input that has just started has to wait until cancelToMoveInputDelay has passed since
        // the phase began. Example: with a 0.1 s delay, a stick pushed 0.03 s into the phase
        // unlocks movement once elapsed exceeds 0.1 s, or earlier if it is held past
        // axisJustActiveTime.
        if (!isPendingCancelToMove & playerInputMovement) isPendingCancelToMove = true;
        cancelToMoveElapsed += Time.deltaTime;
        if (isPendingCancelToMove && cancelToMoveElapsed > AddressableSingletonScriptableObject<GameConfig>.Instance.player.cancelToMoveInputDelay)
            e.animationFlags.value &= ~AnimationFlags.CannotMove;
    }

    private void StartAdvancedComboPhase(GameEntity e)
    {
        e.animationFlags.value |= AnimationFlags.CanAdvancedCombo;
    }

    protected virtual void StartAttackRecoveryMovePhase(GameEntity e)
    {
        // isPendingCancelToMove prevents players from cancelling recovery phase too early through movement input only
        e.animationFlags.value &= ~AnimationFlags.CanCombo;
        // Restarts the cancel-to-move timer that UpdateAttackRecoveryMovePhase advances.
        isPendingCancelToMove = false;
        cancelToMoveElapsed = 0;
    }

    protected virtual void StartAttackComboCancelPhase(GameEntity e)
    {
        // CanCombo needs to stay true until the end of this phase
        e.animationFlags.value &= ~AnimationFlags.CannotAttack & ~AnimationFlags.CanAdvancedCombo;
    }

    protected virtual void ResetAnimationFlags(GameEntity e)
    {
        // Clears every lock and combo window the phases set, leaving other flags untouched.
        e.animationFlags.value &= ~AnimationFlags.CannotAttack & ~AnimationFlags.CannotMove & ~AnimationFlags.CanCombo & ~AnimationFlags.CanAdvancedCombo;
    }

    #endregion

    #region Utilities

    protected SwingCode GetWeaponSwingCode(AnimatorStateInfo stateInfo)
    {
        // The state's full path hash is looked up in a table parallel to
        // Constants.WeaponSwingCodes; an unknown state yields (SwingCode)(-1).
        var index = Array.IndexOf(AnimatorHash.WeaponAnimatorStateHashes, stateInfo.fullPathHash);
        return index == -1? (SwingCode)index : Constants.WeaponSwingCodes[index];
    }

    /// <summary>
    /// Moves NPCs, save stones, inactive entities and save-parrot destructible colliders out of
    /// results into npcBuffer and returns how many moved; colliders without an entity stay in
    /// results.
    /// </summary>
    protected int FilterNPCs(GameEntity e, ref int hitCount, Collider[] results)
    {
        var NPCCount = 0;
        var npcCri = 0;
        for (var i = 0; i < hitCount; i++)
        {
            if (results[i].gameObject.GetSpecificEntity<GameEntity>(out var ncc)) 
            {
                if (ncc.isNPC || ncc.hasSaveStone || ncc.isInactive || ncc.isSaveParrotDestructibleCollider)
                {
                    // Every filter here removes an entry by swapping it with the last live one and
                    // shrinking hitCount, so order is not kept, and i-- re-examines the collider
                    // swapped in. Example: with hitCount 3, removing index 0 pulls in index 2,
                    // which is checked next as index 0 with hitCount 2.
                    npcBuffer[npcCri++] = results[i];
                    (results[i], results[hitCount - 1]) = (results[hitCount - 1], results[i]);
                    hitCount -= 1;
                    i--;
                    NPCCount++;
                }
            }
        }

        return NPCCount;
    }

    /// <summary>
    /// Moves entities that are neither destructible nor in combat into nonAggroedBuffer from index
    /// 0 and returns their count.
    /// </summary>
    protected int FilterNonAggroedTargets(GameEntity e, ref int hitCount, Collider[] results)
    {
        var nonAggroedCount = 0;
        var nacri = 0;
        for (var i = 0; i < hitCount; i++)
        {
            if (results[i].gameObject.GetSpecificEntity<GameEntity>(out var ge) && !ge.isDestructible && !ge.isInCombatMode) 
            {
                nonAggroedBuffer[nacri++] = results[i];
                (results[i], results[hitCount - 1]) = (results[hitCount - 1], results[i]);
                hitCount -= 1;
                i--;
                nonAggroedCount++;
            }
        }

        return nonAggroedCount;
    }

    protected void FilterLineOfSight(GameEntity e, ref int hitCount, Collider[] results)
    {
        // Both ends of the ray sit at a fixed height of 0.2, so only the horizontal gap is tested;
        // any non-trigger hit on the Default layer removes the target.
        var position = e.transform.value.position;
        position.y = 0.2f;
        for (var i = 0; i < hitCount; i++)
        {
            var position2 = results[i].transform.position;
            position2.y = 0.2f;
            var hitCount2 = Physics.RaycastNonAlloc(position, position2 - position, buffer, Vector3.Distance(position2, position), Constants.LayerMask.Default, QueryTriggerInteraction.Ignore);
            if (hitCount2 != 0)
            {
                (results[i], results[hitCount - 1]) = (results[hitCount - 1], results[i]);
                hitCount -= 1;
                i--;
            }
        }
    }

    /// <summary>
    /// Removes destructibles lying more than autoAimAngle from e.direction and returns how many
    /// were removed.
    /// </summary>
    protected int FilterDestructiblesNotInAngle(GameEntity e, ref int hitCount, Collider[] results)
    {
        var position = e.transform.value.position;
        var direction = e.direction.value;
        var successfulAngleTargetCount = 0;
        for (var i = 0; i < hitCount; i++)
        {
            if (results[i].gameObject.GetSpecificEntity<GameEntity>(out var ge) && ge.isDestructible && Vector3.Angle(direction, ge.transform.value.position - position) > autoAimAngle)
            {
                (results[i], results[hitCount - 1]) = (results[hitCount - 1], results[i]);
                hitCount -= 1;
                i--;
                successfulAngleTargetCount++;
            }
        }

        return successfulAngleTargetCount;
    }

    /// <summary>
    /// Removes colliders with no entity, or with one not in combat mode, that lie more than
    /// autoAimAngle from e.direction; in-combat entities stay at any angle.
    /// </summary>
    protected void FilterAngle(GameEntity e, ref int hitCount, Collider[] results)
    {
        var playerPosition = e.transform.value.position;
        var playerFacing = e.direction.value;
        for (var i = 0; i < hitCount; i++)
        {
            var col = results[i];
            var filterAngle = false;
            if (!col.gameObject.GetSpecificEntity<GameEntity>(out var ge)) { filterAngle = true; }
            else if (!ge.isInCombatMode) { filterAngle = true; }
            if (filterAngle && Vector3.Angle(playerFacing, col.transform.position - playerPosition) > autoAimAngle) 
            {
                (results[i], results[hitCount - 1]) = (results[hitCount - 1], results[i]);
                hitCount -= 1;
                i--;
            }
        }
    }
    #endregion
}

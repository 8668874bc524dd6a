/*
 * Moves active projectiles each step and detects what they touch. For each moving projectile that
 * has not hit a target and is not in hit stop, it scales base speed by a curve over normalized
 * lifetime. It bends the direction by movement type: gravity for lobbing, turning toward a target
 * for homing and blending toward a target point for arcing. It then eases height if enabled and
 * sweeps the collider sphere along the move to feed trigger enters and exits. Next it sweeps the
 * obstacle collider against ground and default layers and moves the rigidbody. Homing and arcing
 * can end a projectile by setting elapsed to its lifetime, which ProjectileLifetimeHandler acts
 * on.
 */
using Entitas;
using System;
using System.Collections.Generic;
using Gardaro;
using UnityEngine;
using ProjectStar;

public class ProjectileMovementHandler : IExecuteSystem
{    
    GameContext context;
    IGroup<GameEntity> entities;

    /// <summary>
    /// Each sweep reports at most 16 results into these reused buffers; extra contacts are not
    /// reported that step.
    /// </summary>
    RaycastHit[] raycastHitBuffer = new RaycastHit[16];
    Collider[] colliderBuffer = new Collider[16];

    List<GameEntity> eBuffer = new(16);
    public ProjectileMovementHandler(Contexts contexts)
    {
        context = contexts.game;
        entities = context.GetGroup(GameMatcher
            .AllOf(GameMatcher.ProjectileMovement, GameMatcher.ProjectileInfo, GameMatcher.Transform, GameMatcher.Rigidbody, GameMatcher.Moving)
            .NoneOf(GameMatcher.HitTarget, GameMatcher.HitStop)
        );
    }

    public void Execute()
    {
        // Iterating a copy keeps the loop stable if trigger callbacks change an entity's
        // components and so its group membership.
        entities.GetEntities(eBuffer);
        foreach(var e in eBuffer)
        {
            var projInfo = e.projectileInfo.value;
            var projCollInfo = e.projectileColliderInfo;
            var projMovement = e.projectileMovement;
            var lifetime = e.lifetime;
            var tr = e.transform.value;
            var rb = e.rigidbody.value;
            // Example: speed 10, lifetime 2 and elapsed 0.5 sample the curve at 0.25; a curve
            // value of 0.8 gives 8 units per second.
            var speed = projMovement.speed * projMovement.speedGraph.Evaluate(lifetime.elapsed/lifetime.value);

            if(projMovement.movementType == ProjectileMovementType.LOBBING)
            {
                // Lobbing lowers the y of the direction itself, so the direction is not kept at
                // unit length; with gravity 2, speed 10 and a fixed step of 0.02, y drops by 0.4
                // each step.
                e.projectileMovement.direction.y -= e.projectileInfo.value.projectileGravity * projMovement.speed * Time.fixedDeltaTime;
            }
            else if(projMovement.movementType == ProjectileMovementType.HOMING)
            {
                UpdateHomingDirection(e);
            }
            else if(projMovement.movementType == ProjectileMovementType.ARCING)
            {
                UpdateArcingDirection(e);
            }

            var newPos = tr.position + projMovement.direction * speed * Time.fixedDeltaTime;

            if(projMovement.movementType != ProjectileMovementType.LOBBING && projInfo.yAxisEasing)
            {
                // Height easing replaces the computed y outright, so the vertical part of the
                // direction has no effect while it is on; lobbing projectiles never ease.
                newPos.y = UpdateProjectileYEasePos(e);
            }

            // Inactive projectiles skip all collision checks but still move below.
            if(!e.isInactive)
            {
                var deltaPosVector = newPos - tr.position;
                float distanceMoved = deltaPosVector.magnitude;
                bool approxZero = Mathf.Approximately(distanceMoved, 0f); // Bug Fix for TTG 361 Opal's Ult raycast direction becomes NaN
                Vector3 normalizedDir = Vector3.zero;
                if (!approxZero)
                {
                	// Dividing by the magnitude already computed normalizes without a second
                	// square root; it is skipped for a near-zero move, where it would give NaN.
                	normalizedDir = deltaPosVector / distanceMoved; // Given that delta pos vector magnitudes t o distance moved (This is an opti to avoided unnecessary sqrtf calculations)					
                }
                int size = 0;
                if(approxZero)
                {
                    // A projectile that barely moves cannot sweep, so it tests overlap at its
                    // collider centre; the radius is scaled by the largest axis of its world
                    // scale.
                    size = Physics.OverlapSphereNonAlloc(tr.TransformPoint(projCollInfo.coll.center), tr.lossyScale.Max() * projCollInfo.coll.radius, colliderBuffer, Constants.LayerMask.PlayerAttackables | Constants.LayerMask.EnemyAttackablesNonDestructible);
                    for (int i = 0; i < size; i++)
                    {
                        e.projectileBehaviour.value.TriggerEnter(colliderBuffer[i]);
                    }
                }
                else
                {
                    // Otherwise the collider sphere is swept along the whole move, so a fast
                    // projectile still registers anything it passes through between steps.
                    size = Physics.SphereCastNonAlloc(tr.TransformPoint(projCollInfo.coll.center), tr.lossyScale.Max() * projCollInfo.coll.radius, normalizedDir, raycastHitBuffer, distanceMoved, Constants.LayerMask.PlayerAttackables | Constants.LayerMask.EnemyAttackablesNonDestructible);
                    for (int i = 0; i < size; ++i)
                    {
                        RaycastHit hitInfo = raycastHitBuffer[i];
                        e.projectileBehaviour.value.TriggerEnter(hitInfo.collider);
                    }
                }
                // Trigger exits are processed after every enter found this step.
                e.projectileBehaviour.value.DoProcessTriggerExits();


                if(projCollInfo.obstacleColl != null)
                {
                    var obstacleBehaviour = e.projectileBehaviour.value.obstacleColliderBehaviour;
                    // The obstacle sweep reuses normalizedDir and distanceMoved, so a projectile
                    // that barely moves sweeps a zero-length path.
                    size = Physics.SphereCastNonAlloc(obstacleBehaviour.transform.TransformPoint(projCollInfo.obstacleColl.center), obstacleBehaviour.transform.lossyScale.Max() * projCollInfo.obstacleColl.radius, normalizedDir, raycastHitBuffer, distanceMoved, Constants.LayerMask.Ground | Constants.LayerMask.Default);
                    for (int i = 0; i < size; ++i)
                    {
                        RaycastHit hitInfo = raycastHitBuffer[i];
                        obstacleBehaviour.TriggerEnter(hitInfo.collider);

                        // For a hit on a Ground layer, the projectile checks whether any
                        // GroundCheck collider lies within the obstacle radius of the new
                        // position; if none does, it plays the water splash sound and VFX at the
                        // current position.
                        if ((1 << hitInfo.collider.gameObject.layer & Constants.LayerMask.Ground) > 0)
                        {
                            var mask = Constants.LayerMask.GroundCheck;
                            Collider[] result = new Collider[1];
                            var numResults = Physics.OverlapSphereNonAlloc(newPos, projCollInfo.obstacleColl.radius, result, mask, QueryTriggerInteraction.Ignore);

                            if ( numResults <= 0)
                            {
                                Contexts.sharedInstance.audio.PlaySound(GameConfig.Instance.audioConfig.waterSplash, tr.position);

                                VFXFactory.CreateVFX("VFX_water_splash", tr.position);
                            }
                        }
                    }
                    obstacleBehaviour.DoProcessTriggerExits();
                }
            }

            if (newPos != tr.position)
            {
                // MovePosition is called only when the position actually changes.
                rb.MovePosition(newPos);
            }

            if (projMovement.movementType == ProjectileMovementType.ARCING)
            {
                // An arcing projectile within 0.05 units of its target point ends its lifetime.
                DestroyIfReachedTarget(e);
            }
        }
    }

    /// <summary>
    /// Turns the direction about the vertical axis toward the target, with the target direction
    /// flattened so height does not affect the turn. A target that is gone, killed or has no
    /// transform is dropped, and a projectile homing around its source then ends its lifetime. A
    /// target outside the break angle is dropped too, and the projectile then flies straight.
    /// </summary>
    private void UpdateHomingDirection(GameEntity e)
    {
        float deltaTime = Time.fixedDeltaTime;
        var tr = e.transform.value;
        var projInfo = e.projectileInfo.value;

        if(!e.hasTarget) return;

        var targetEntity = e.target.value;
        if (targetEntity == null || targetEntity.isKilled || !targetEntity.hasTransform)
        {
            if (e.isHomingAroundSource) {
                e.lifetime.elapsed = e.lifetime.value;
            }
            e.RemoveTarget();
            return;
        }
        var targetTr = targetEntity.transform.value;
        var projDir = e.projectileMovement.direction;

        var lifetimeComp = e.lifetime;
        var turnSpeed = projInfo.homingTurnSpeed * projInfo.homingTurnSpeedGraph.Evaluate(lifetimeComp.elapsed/lifetimeComp.value);
        var targetDir = targetTr.position - tr.position;
        targetDir.y = 0;
        targetDir.Normalize();

        var angle = Vector3.SignedAngle(projDir, targetDir, Vector3.up);
        var absAngle = Mathf.Abs(angle);
        if(absAngle > projInfo.homingBreakAngleThreshold) 
        {
            e.RemoveTarget();
            return;
        }

        var deltaAngle = turnSpeed * deltaTime;
        // Example: a turn speed of 180 degrees per second and a step of 0.02 give 3.6 degrees; if
        // only 2 degrees remain the turn is capped at 2, so it never overshoots, and the sign
        // follows the signed angle.
        deltaAngle = Mathf.Min(deltaAngle, absAngle);
        
        if(angle < 0f) deltaAngle *= -1;
        var rotation = Quaternion.AngleAxis(deltaAngle, Vector3.up);

        e.projectileMovement.direction = rotation * projDir;
    }

    /// <summary>
    /// Blends from the launch direction toward the direction of the target point as elapsed runs
    /// from 0 to transitionalTime, clamped after that; at a lerp of 0.5 the result is the
    /// normalized average of initialDir and the unit direction to the target.
    /// </summary>
    private void UpdateArcingDirection(GameEntity e)
    {
        var tr = e.transform.value;
        var projInfo = e.projectileInfo.value;
        var targetPos = e.targetPosition.value;
        var currTime = e.lifetime.elapsed;
        var initialDir = e.initialDirection.value;

        var finalDir = targetPos - tr.position;
        finalDir.Normalize();


        var initialAbsol = tr.position + initialDir;
        var finalAbsol = tr.position + finalDir;

        var lerpValue = currTime / projInfo.transitionalTime;
        lerpValue = Mathf.Clamp(lerpValue, 0f, 1f);

        var newDir = (initialAbsol * (1 - lerpValue) + finalAbsol * lerpValue) - tr.position;
        newDir.Normalize();

        e.projectileMovement.direction = newDir;
    }


    /// <summary>
    /// Returns the initial y plus the curve value times the rise to the goal; start 1, goal 3 and a
    /// curve value of 0.5 give 2. The curve is sampled at elapsed over yAxisEasingDuration, which
    /// is not clamped here.
    /// </summary>
    private float UpdateProjectileYEasePos( GameEntity e)
    {
        var projInfo = e.projectileInfo.value;

        var currentTime = e.lifetime.elapsed;
        var easeTimeGoal = projInfo.yAxisEasingDuration;

        var initialHeight = e.initialPosition.value.y;
        var goalHeight = projInfo.yAxisEasingGoal;
        var easeMovement = projInfo.yAxisEasingGraph.Evaluate(currentTime/easeTimeGoal);

        return initialHeight + (goalHeight - initialHeight) * easeMovement;
    }

    private void DestroyIfReachedTarget(GameEntity e)
    {
        var pos = e.transform.value.position;
        var targetPos = e.targetPosition.value;
        if(Vector3.Distance(pos, targetPos) < 0.05f)
        {
            e.lifetime.elapsed = e.lifetime.value;
        }
    }
}

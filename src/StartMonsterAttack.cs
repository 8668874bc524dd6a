/*
 * When an AI entity's SelectedAttack is added or replaced, turns it into a melee attack command
 * for its game unit. Execute builds a new config from the selected attack and aims it at the
 * current target, flattened to the x axis for x-axis-only units. Jumper attacks and non-chasing
 * charges then spawn a NavAgentTarget marker placed with raycasts, sphere casts and nav mesh
 * sampling; CheckValidJumpPosition and CheckIfDestinationBlocked work out jump landing points.
 * Every path with a target ends by locking facing and replacing MeleeAttackCommand.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using ProjectStar;
using UnityEngine.AI;
using Gardaro;

public class StartMonsterAttack : ReactiveSystem<AIEntity> 
{
    GameContext gameContext;
    /// <summary>
    /// Scratch buffer shared by the non-allocating overlap queries; only whether any hit was found
    /// is read, so three slots are enough.
    /// </summary>
    private Collider[] results = new Collider[3];

    public StartMonsterAttack(Contexts contexts) : base(contexts.aI) {
        gameContext = contexts.game;
    }
    
    protected override void Execute(List<AIEntity> entities) {
        foreach (AIEntity entity in entities) {
            GameEntity unit = entity.gameEntity.value;
            
            // This new config object is what receives direction, position and target below and is
            // passed to ReplaceMeleeAttackCommand.
            var atkConfig = new UnitMainAttackConfig(entity.selectedAttack.value as UnitMainAttackConfig);
            if (atkConfig != null)
            {
                GameEntity target = entity.targetGameEntity.value;
                if (target != null)
                {
                    var animator = unit.animator.value;
                    if (atkConfig.animatorOverride != null)
                    {
                        animator.runtimeAnimatorController = atkConfig.animatorOverride;
                    }
                    
                    Vector3 temp = target.transform.value.position;
                    if( unit.isXAxisOnly )
                    {
                        // Example: target (5,2,3) and unit (1,0,0) give aim point (5,0,0), so dir
                        // becomes (1,0,0) and the unit moves only along x.
                        temp = GetXOnlyVector(temp, unit.transform.value.position);
                    }
                
                    Vector3 dir = (temp - unit.transform.value.position).normalized;
                
                    atkConfig.direction = dir;
                    atkConfig.position = temp;

                    if (atkConfig.attackConfigType == AttackType.MELEE 
                        && atkConfig.meleeAttackType == MeleeAttackType.JUMPER)
                    {
                        atkConfig.targetEntity = target;
                        
                        // Writes straight into atkConfig.position; true means the randomized
                        // landing point along the direction is clear, false means a blocker
                        // overlaps the unit or lies on the line to the target.
                        bool validJump = CheckValidJumpPosition(unit, atkConfig, out atkConfig.position);

                        // Spawn Game Object to path towards
                        var newGo = SingletonMonoBehaviour<GameObjectManager>.Instance.Spawn("NavAgentTarget", atkConfig.position, Quaternion.identity, false, false, true);
                        
                        // The marker's agent takes the unit's agent type, so the later radius
                        // lookup and nav mesh sampling match the unit's nav mesh.
                        var navAgent = newGo.GetComponent<NavMeshAgent>();
                            navAgent.agentTypeID = unit.navMeshAgent.value.agentTypeID;

                        // Fallback: take the first waypoint after the start of the unit's current
                        // path, or the start if there is only one corner, swap in the aim point if
                        // that is nearer, and cap the jump at maxJumpingDistance; with no corners
                        // the position from CheckValidJumpPosition stays.
                        if (!validJump)
                        {
                            // If the user cannot jump 'cleanly' to position, they will jump as far as possible on the navMesh
            
                            // This is mostly just precalculation to get the attached navMesh path
                            if (unit.navMeshAgent.value.path.corners.Length > 1)
                                atkConfig.position = unit.navMeshAgent.value.path.corners[1];
                            else if (unit.navMeshAgent.value.path.corners.Length > 0)
                                atkConfig.position = unit.navMeshAgent.value.path.corners[0];

                            var distPosToSourceTransform = (atkConfig.position - unit.transform.value.position);
                            float varSqrMagnitude = distPosToSourceTransform.sqrMagnitude;
                            
                            // We place the atkConfig position at the end of the navMesh path to allow aesthetic jumping.
                            Vector3 targetToSourceTransform = temp - unit.transform.value.position;
                            float targetSqrMagnitude = targetToSourceTransform.sqrMagnitude;
                        
                            // Comparing squared lengths picks the nearer of path point and aim
                            // point without square roots; the direction then follows whichever was
                            // chosen.
                            if (targetSqrMagnitude < varSqrMagnitude)
                            {
                                atkConfig.position =  temp;
                                varSqrMagnitude = targetSqrMagnitude;
                                distPosToSourceTransform = targetToSourceTransform;
                            }
                        
                        
                            atkConfig.direction = distPosToSourceTransform.normalized;

                            // Example: maxJumpingDistance 4 and a chosen point 6 away along x (36
                            // > 16) put the landing 4 units from the unit along x.
                            if (varSqrMagnitude > atkConfig.maxJumpingDistance * atkConfig.maxJumpingDistance)
                            {
                                atkConfig.position = unit.transform.value.position + atkConfig.direction * atkConfig.maxJumpingDistance;
                            }
                        }

                        //
                        // Sample NavMesh & get the game objects characteristics nav from it
                        //
                        
                        var targetFilter = new NavMeshQueryFilter();
                        // The filter copies the marker agent's type and area mask, so sampling
                        // only finds nav mesh that agent could use.
                        targetFilter.agentTypeID = navAgent.agentTypeID;
                        targetFilter.areaMask = navAgent.areaMask;
                        // The radius comes from the agent type's nav mesh settings, not from the
                        // unit's own configuration.
                        navAgent.radius = NavMesh.GetSettingsByID(navAgent.agentTypeID).agentRadius;

                        // Snaps the landing point onto nav mesh within 1 unit; if none is found
                        // the marker falls back to the unit's own position and the jump stays in
                        // place.
                        if(NavMesh.SamplePosition(atkConfig.position, out var hit, 1.0f, targetFilter))
                            newGo.transform.position = hit.position;
                       
                        else
                            newGo.transform.position = unit.transform.value.position;

                        // A random nudge of up to 0.08 along the jump direction, so jumps toward
                        // the same point land slightly apart.
                        newGo.transform.position += atkConfig.direction * Random.Range(0.0f, 0.08f);
                        
                        unit.animationFlags.value |= AnimationFlags.CannotChangeFacing;
                        
                        navAgent.enabled = true;
                        navAgent.updatePosition = true;
                        // Attached only when the unit has no NavAgentTarget yet; an existing one
                        // is kept.
                        if (!unit.hasNavAgentTarget)
                        {
                            unit.AddNavAgentTarget(newGo);
                        }
                    } else if (atkConfig.attackConfigType == AttackType.MELEE 
                        && atkConfig.meleeAttackType == MeleeAttackType.CHARGE)
                    {
                        // Chasing charges only steer the unit's own agent toward the aim point and
                        // record the target, and spawn no marker.
                        if (atkConfig.chasing) {
                            NavMeshHelper.SetDestination(unit, temp);
                            atkConfig.targetEntity = target;
                        } else {
                            dir.y = 0; //Avoid going up or down when charging, in case player is platforming under or on platforms
                            Vector3 currentForward;
                            
                            // Flattening can shrink dir: (0.6,0.8,0) becomes (0.6,0,0) with length
                            // 0.6, which also scales currentForward's reach to 0.6 ×
                            // maxJumpingDistance. A nearly vertical dir under the EPSILON
                            // squared-length threshold is replaced by a random horizontal unit
                            // direction.
                            if (dir.sqrMagnitude <= Constants.EPSILON)
                            {
                                Vector2 randomDirection = Random.insideUnitCircle.normalized;
                                dir = new Vector3(randomDirection.x, 0, randomDirection.y);
                            }
                            currentForward = unit.transform.value.position + dir * atkConfig.maxJumpingDistance;
                            
                            // Spawned at the starting aim guess; the steps below move it to the
                            // computed end point of the charge.
                            var newGo = SingletonMonoBehaviour<GameObjectManager>.Instance.Spawn("NavAgentTarget", atkConfig.position, Quaternion.identity, false, false, true);
                            
                            var navAgent = newGo.GetComponent<NavMeshAgent>();
                            navAgent.agentTypeID = unit.navMeshAgent.value.agentTypeID;
                            navAgent.radius = NavMesh.GetSettingsByID(navAgent.agentTypeID).agentRadius;

                            var targetFilter = new NavMeshQueryFilter();
                            targetFilter.agentTypeID = navAgent.agentTypeID;
                            targetFilter.areaMask = navAgent.areaMask;
                            
                            // The flying check comes last, so wallMovementBlocks wins for a unit
                            // that is both flying and x-axis-only.
                            int layerMask = Constants.LayerMask.chargerBlocks;
                            
                            if (unit.isXAxisOnly) {
                                layerMask = Constants.LayerMask.sideScrollerBlocks;
                            }
                            
                            if (unit.isFlyingTrait) {
                                layerMask = Constants.LayerMask.wallMovementBlocks;
                            }

                            // The sphere cast uses the agent radius, so the charge stops where the
                            // unit's body would touch a blocker: a hit 3 units out with radius 0.5
                            // ends the charge 2.5 along dir, clamped at 0 for hits closer than the
                            // radius. With no hit the marker goes to currentForward.
                            if(Physics.SphereCast(unit.transform.value.position, navAgent.radius, dir, out var hit, atkConfig.maxJumpingDistance, layerMask, QueryTriggerInteraction.Ignore))
                            {
                                float distance = hit.distance - navAgent.radius;
                                if (distance <= 0f) {
                                    distance = 0f;
                                }
                                newGo.transform.position = unit.transform.value.position + (dir * distance);
                            }else{
                                newGo.transform.position =  currentForward;
                            }
                            
                            // If blockers already overlap the unit within half its agent radius,
                            // the marker is put on the unit itself, so the charge does not leave
                            // the spot.
                            var overlapCheck = Physics.OverlapSphereNonAlloc(
                                unit.transform.value.position,
                                navAgent.radius * 0.5f,
                                results,
                                layerMask,
                                QueryTriggerInteraction.Ignore);

                            if (overlapCheck > 0) {
                                newGo.transform.position =unit.transform.value.position;
                            }
                            
                            // Snaps onto nav mesh within the agent radius; if sampling fails the
                            // unsampled position stays.
                            if (NavMesh.SamplePosition(newGo.transform.position, out var hit2, navAgent.radius, targetFilter)) {
                                newGo.transform.position = hit2.position;
                            }

                            // Recomputed from where the marker ended up, which can differ from dir
                            // after clamping, the overlap check and sampling.
                            atkConfig.direction = (newGo.transform.position - unit.transform.value.position).normalized;

                            // x or z components below 0.01, negative ones included, are replaced
                            // by dir's matching component.
                            if (atkConfig.direction.x < 0.01f)
                            {
                                atkConfig.direction.x = dir.x;
                            }
                            
                            if (atkConfig.direction.z < 0.01f)
                            {
                                atkConfig.direction.z = dir.z;
                            }
                            
                            unit.animationFlags.value |= AnimationFlags.CannotChangeFacing;
                        
                            navAgent.enabled = true;
                            if (!unit.hasNavAgentTarget)
                            {
                                unit.AddNavAgentTarget(newGo);
                            }
                            
                        }
                        // Both charge variants make sure the unit has its map of charger attack
                        // entities, created empty the first time.
                        if (!unit.hasCurrentChargerAttackEntities)
                        {
                            unit.AddCurrentChargerAttackEntities(new Dictionary<GameEntity, float>());
                        }
                        
                    }
                
                    // Set here for every attack kind, not only jumper and charge, before the
                    // command replace, which in turn triggers anything reacting to
                    // MeleeAttackCommand.
                    unit.animationFlags.value |= AnimationFlags.CannotChangeFacing;
                    unit.ReplaceMeleeAttackCommand(atkConfig);
                }
            }   
        }
    }

    /// <summary>
    /// Keeps the target's x but the source's y and z, so the aim point shares the unit's height and
    /// depth.
    /// </summary>
    Vector3 GetXOnlyVector(Vector3 target, Vector3 source)
    {
        return new Vector3(target.x, source.y, source.z);
    }

    /// <summary>
    /// Returns true with a landing point when CheckIfDestinationBlocked finds the way clear,
    /// pulling that point back to maxJumpingDistance along the direction if it lies beyond max +
    /// 0.5, so with max 4 a point 4.7 away becomes one exactly 4 away. Otherwise returns false with
    /// the blocked check's position.
    /// </summary>
    bool CheckValidJumpPosition(GameEntity source, UnitMainAttackConfig atkConfig, out Vector3 returnPosition)
    {
        var randomOffset = Random.Range(-0.5f, 0);

        Vector3 targetPosition = atkConfig.position;
        Vector3 targetDirection = atkConfig.direction;
        
        bool check = CheckIfDestinationBlocked(source, targetPosition, targetDirection, out var offsetPosition);
        targetPosition = offsetPosition;

        if (!check)
        {
            //We are checking if we out of range, this is because we have calculated a certain direction
            //due to the target, but by applying the randomness to offsetTargetPosition we might go beyond the jump limit.
            if (Vector3.Distance(offsetPosition, source.transform.value.position) > atkConfig.maxJumpingDistance + 0.5f)
            {
                targetPosition = source.transform.value.position + atkConfig.direction * atkConfig.maxJumpingDistance;
            }
            returnPosition = targetPosition;
            return true;
        }
        returnPosition =  targetPosition;
        return false;
    }


    /// <summary>
    /// Picks a landing distance slightly short of the target and tests for walls. Returns true with
    /// the unit's position if blockers overlap the unit, or with the unchanged target when rays at
    /// both the short and long distance hit; otherwise returns false with the point distanceW along
    /// targetDirection.
    /// </summary>
    bool CheckIfDestinationBlocked(GameEntity source, Vector3 targetPosition, Vector3 targetDirection, out Vector3 targetWithOffset)
    {
        //Position of the monster dashing
        float distance = Vector3.Distance(targetPosition, source.transform.value.position);
        float offsetCurrent = 0;

        // The offset is random between -0.5 and 0; for targets within 0.5 it is limited to
        // -distance, so the shortened distance never drops below zero. Example: distance 3 and
        // offset -0.3 give 2.7.
        if (distance > 0.5)
        {
            offsetCurrent = Random.Range(-0.5f, 0);
        }
        else
        {
            offsetCurrent = Random.Range(-distance, 0);
        }

        float distanceW = distance + offsetCurrent;
        Vector3 monsterPosition = source.transform.value.position;
        // Jump checks always use wallMovementBlocks, whatever the unit's kind, while charges pick
        // a mask per unit.
        int mask = Constants.LayerMask.wallMovementBlocks;

        //If at any moment a wall is too close we just bail out of this
        if (Physics.OverlapSphereNonAlloc(source.transform.value.position, source.unitConfig.value.agentRadius * 0.5f, results, mask, QueryTriggerInteraction.Ignore) > 0) {
            targetWithOffset = source.transform.value.position;
            return true;
        }
        if (Physics.Raycast(monsterPosition, targetDirection, distanceW, mask, QueryTriggerInteraction.Ignore))
        {
            //If it hits subtracting the random we just go straight towards the target, and if it hits a wall, we find out
            // if it hits a wall
            distanceW = distance - offsetCurrent;
            // The retry flips the offset and overshoots the target by the same amount, 3 + 0.3 =
            // 3.3 in the example above.
            if (Physics.Raycast(monsterPosition, targetDirection, distanceW, mask, QueryTriggerInteraction.Ignore))
            {
                //We are in a situation where there are walls behind and in front one player
                targetWithOffset =  targetPosition;
                return true;
            }
        }

        // Unit at the origin, direction (1,0,0) and distanceW 2.7 give (2.7,0,0).
        targetWithOffset = monsterPosition + (targetDirection * distanceW);
        return false;
    }

    /// <summary>
    /// Only entities that still hold SelectedAttack when the system runs are handled; one that lost
    /// it after being collected is skipped.
    /// </summary>
    protected override bool Filter(AIEntity entity) {
        return entity.hasSelectedAttack;
    }

    /// <summary>
    /// Collects entities when SelectedAttack is added or replaced, including the replacement made
    /// by StartMonsterMainAttack.
    /// </summary>
    protected override ICollector<AIEntity> GetTrigger(IContext<AIEntity> context) {
        return context.CreateCollector(AIMatcher.SelectedAttack);
    }
}

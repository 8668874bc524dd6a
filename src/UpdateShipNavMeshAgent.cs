/*
 * Steers non-monster, non-killed ships along their stored nav path by rotating the transform and
 * calling NavMeshAgent.Move with the ship's moveSpeed. CheckNextPosition advances the path index
 * past corners already within 1.5× the agent's stopping distance. Once the last corner is reached,
 * the ship coasts forward and stops counting as moving. This system only sets turnSpeed.goal and
 * tilt.goal; the actual turning uses the turn speed that UpdateShipTurnSpeed integrates.
 */
using Entitas;
using UnityEngine;
using UnityEngine.AI;

public class UpdateShipNavMeshAgent : IExecuteSystem
{
    private IGroup<GameEntity> entities;
    private GameEntity target;
    private ShipConfig config;
    private Contexts context;

    private int waterArea;

    public UpdateShipNavMeshAgent(Contexts contexts)
    {
        context = contexts;
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.NavMeshAgent, GameMatcher.Ship)
            .NoneOf(GameMatcher.Monster, GameMatcher.Killed));
        waterArea = NavMesh.GetAreaFromName(Constants.NavAgents.waterAgent);
    }

    public void Execute()
    {
        var dt = Time.deltaTime;
        foreach (var e in entities)
        {
            var navMeshAgent = e.navMeshAgent.value;
            
            // Ships that are off the mesh or have no AI entity are left untouched this frame.
            if (!navMeshAgent.isOnNavMesh || context.aI.GetEntityWithGameEntity(e) == null)
            {
                continue;
            }

            var path = e.navPath.path;
            
            if (path == null || path.corners.Length == 0)
            {
                continue;
            }
            
            var reachable = CheckNextPosition(e);

            // When the path is finished, the ship keeps drifting along its forward at its current
            // speed, which decays once isMoving is false; tilt returns to level only when speed is
            // at most 1.
            if (!reachable)
            {
                e.isMoving = false;
                navMeshAgent.Move(e.transform.value.forward * e.moveSpeed.value * dt);
                e.agentDestination.value = path.corners[path.corners.Length - 1];
                if (e.moveSpeed.value <= 1f)
                {
                    e.tilt.goal = 0;
                }
                continue;
            }
            
            e.isMoving = true;
            e.isFinalPoint = false;
            e.navMeshAgent.value.avoidancePriority = 50;
            
            var navDest = path.corners[e.navPath.currPoint];
            config = e.shipConfig.value;

            Vector3 diff = (navDest - e.transform.value.position);
            // Y is set to zero so only the horizontal distance and direction are used.
            diff.y = 0f;
            float magnitude = diff.magnitude;
            // CheckNextPosition returned true only when this flattened distance is at least 1.5×
            // the stopping distance, so magnitude is nonzero while that distance is positive.
            var normalized = diff / magnitude;
            e.direction.value = normalized;
            
            var shipTf = e.transform.value;
            // Rotation this frame uses the current turnSpeed.value, not the goal set below, and
            // scales with moveSpeed, so a stopped ship does not turn.
            var rotLerp = e.moveSpeed.value * e.turnSpeed.value * dt;

            var signedAngle = 0f;
            var angle = 0f;
            if (e.direction.value != Vector3.zero)
            {
                signedAngle = Vector3.SignedAngle(shipTf.forward, e.direction.value, Vector3.up);
                angle = Mathf.Abs(signedAngle);
                if (angle > 0)
                {
                    e.turnSpeed.goal = config.shipTurnSpeedMax;
                    if (signedAngle < 0)
                    {
                        e.turnSpeed.goal = -config.shipTurnSpeedMax;
                    }

                    // Inside the slow threshold the goal shrinks linearly with the angle:
                    // threshold 30°, angle 15°, max 100 and multiplier 0.5 give 25.
                    if (angle < config.shipTurnSlowAngleThreshold)
                    {
                        e.turnSpeed.goal = signedAngle * config.shipTurnSpeedMax * config.shipTurnSlowSpeedMultiplier /
                                           config.shipTurnSlowAngleThreshold;
                    }
                }
                else
                {
                    e.turnSpeed.goal = 0;
                }
            }
            else
            {
                e.turnSpeed.goal = 0;
            }

            shipTf.rotation *= Quaternion.AngleAxis(rotLerp, Vector3.up);
            
            if (e.hasTilt)
            {
                // The tilt goal follows the turn goal as a fraction of max turn speed, so a
                // full-rate turn tilts to shipTiltAngleMax.
                var alpha = e.turnSpeed.goal / config.shipTurnSpeedMax;
                if (config.shipTiltDirectionInversed)
                {
                    alpha = -alpha;
                }
                e.tilt.goal = alpha * config.shipTiltAngleMax;
                if (Mathf.Abs(e.tilt.goal) < config.shipTiltMinAngle)
                {
                    e.tilt.goal = 0f;
                }
            }

            if (magnitude < navMeshAgent.stoppingDistance * 1.5f)
            {
                e.isMoving = false;
                e.agentDestination.value = navMeshAgent.transform.position;
            }
            else
            {
                e.isMoving = true;
                navMeshAgent.Move(shipTf.forward * e.moveSpeed.value * dt);
            }
        }
    }

    /// <summary>
    /// Recursively skips corners within 1.5× the stopping distance. Returns true when the current
    /// corner is farther away. Returns false after clamping currPoint to the last corner when even
    /// that corner is within range.
    /// </summary>
    private bool CheckNextPosition(GameEntity e)
    {
        var diff = e.navPath.path.corners[e.navPath.currPoint] - e.transform.value.position;
        diff.y = 0f;
        
        if (diff.magnitude < e.navMeshAgent.value.stoppingDistance * 1.5f)
        {
            if (e.navPath.currPoint < e.navPath.path.corners.Length - 1)
            {
                e.navPath.currPoint++;
                return CheckNextPosition(e);
            }
            e.navPath.currPoint = e.navPath.path.corners.Length - 1;
        }
        else
        {
            return true;
        }
        
        return false;
    }
}

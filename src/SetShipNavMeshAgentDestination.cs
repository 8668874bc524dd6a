/*
 * Steers combat enemy ships toward the target that their linked AI entity holds. It does this
 * every frame by writing agentDestination, not by moving the agent directly. A target on land
 * sends the ship to the nearest edge of the water area. A target in water or in a ship is chased
 * directly until it is within 7 units, and then the ship starts strafing. While strafing, the ship
 * hops between points on an arc around the target and returns to chasing once the target is more
 * than 9 units away.
 */
using UnityEngine;
using Entitas;
using UnityEngine.AI;
using ProjectStar;
using Random = UnityEngine.Random;
using ProjectStar.Haptics;

public class SetShipNavMeshAgentDestination : IExecuteSystem
{
    IGroup<GameEntity> entities;
    GameEntity target = null;
    ShipConfig config;
    AIContext aIContext;
    Contexts context;
    int waterArea = 0;

    public SetShipNavMeshAgentDestination(Contexts contexts)
    {      
        context = contexts;
        aIContext = contexts.aI;
        // Only enemies in combat that have a NavMeshAgent are steered here, and monsters are
        // excluded.
        entities = contexts.game.GetGroup(GameMatcher
        .AllOf(GameMatcher.NavMeshAgent,GameMatcher.InCombatMode, GameMatcher.Enemy)
        .NoneOf(GameMatcher.Monster));
        waterArea = NavMesh.GetAreaFromName(Constants.NavAgents.waterAgent);

    }

    public void Execute()
    {
        var deltaTime = Time.deltaTime;
        foreach (var e in entities) {

            // Agents off the navmesh are skipped and keep whatever destination they already had.
            if (e.navMeshAgent.value.isOnNavMesh)
            {
                if (aIContext.GetEntityWithGameEntity(e) != null)
                {
                    target = aIContext.GetEntityWithGameEntity(e).targetGameEntity.value;
                }

                if (target != null)
                {
                    var corners = new NavMeshPath();
                    Vector3 targetPosition = Vector3.zero;

                    if (!target.isinWater && !target.isInShip)
                    {
                        NavMeshHit hit =new NavMeshHit();
            
                        // The mask 1 << area index limits the search to the water area, so the
                        // destination becomes the water-area edge point closest to the land-bound
                        // target.
                        if (NavMesh.FindClosestEdge(target.transform.value.position, out hit, 1 << NavMesh.GetAreaFromName(Constants.NavAgents.waterAgent)))
                        {
                            e.agentDestination.value = hit.position;
                        }
                        
                    }

                    //If enemy is not in strafing movement
                    else if(!e.isStrafeMovement)
                    {
                        e.agentDestination.value = target.transform.value.position;
                        targetPosition = e.agentDestination.value;

                        

                        // 49 is 7 squared, so strafing starts inside 7 units. It only stops beyond
                        // 9 units, and that gap keeps the mode from flipping back and forth at one
                        // distance.
                        if (Vector3.SqrMagnitude(targetPosition - e.transform.value.position) < 49f)
                        {
                            e.isStrafeMovement = true;

                            Vector3 dirToTarget = e.transform.value.position - target.transform.value.position;
                            // y is zeroed, so the direction stays horizontal.
                            dirToTarget.y = 0f;
                            float dist = dirToTarget.magnitude;
                            Vector3 normalised = dirToTarget/dist;
                            // Random.Range with int arguments excludes the upper bound, so the
                            // lane is 0, 1 or 2.
                            e.strafeLane.value = Random.Range(0, 3);
                            int degree = 15;

                            // Lanes 0 and 2 turn the offset by -15 degrees and lane 1 turns it by
                            // +15, so ships spread to both sides of the target.
                            if(e.strafeLane.value %2 ==0)
                            {
                                degree *= -1;
                            }

                            var normalisedSideDir = Quaternion.Euler(0, degree, 0) * normalised;

                            // The point lies on the ship's side of the target at 4 + 1.5 * lane
                            // units: 4 for lane 0, 5.5 for lane 1 and 7 for lane 2.
                            e.agentDestination.value = normalisedSideDir * (4f + (e.strafeLane.value * 1.5f)) + target.transform.value.position;

                        }
                    }
                    else
                    {
                        targetPosition = e.agentDestination.value;

                        // A new strafe point is chosen only when the ship is within about 2.45
                        // units (the square root of 6) of its current destination.
                        if (Vector3.SqrMagnitude(e.transform.value.position - targetPosition) < 6.0f)
                        {                            
                            Vector3 dirToTarget = e.transform.value.position - target.transform.value.position;
                            dirToTarget.y = 0f;
                            float dist = dirToTarget.magnitude;
                            Vector3 normalised = dirToTarget / dist;
                            int degree = 30;

                            if (e.strafeLane.value % 2 == 0)
                            {
                                degree *= -1;
                            }

                            // The rotation starts from the ship's current bearing around the
                            // target, so each arrival advances it another 30 degrees and repeated
                            // hops circle the target.
                            var normalisedSideDir = Quaternion.Euler(0, degree, 0) * normalised;

                            // The radius is 4 + 1.8 * lane, giving 4, 5.8 or 7.6 units.
                            e.agentDestination.value = normalisedSideDir * (4f + (e.strafeLane.value * 1.8f)) + target.transform.value.position;

                            #region This block ensures that the enemy doesn't strafe into obstacles and walls. 
                            if (Physics.OverlapSphere(e.agentDestination.value, e.navMeshAgent.value.radius, 
                                Constants.LayerMask.GroundCheck, QueryTriggerInteraction.Ignore).Length > 0)
                            {
                                // Target position plus the flattened target-to-ship offset is the
                                // ship's own horizontal position, so the ship holds its place
                                // instead of heading into the blocked spot.
                                e.agentDestination.value = target.transform.value.position + dirToTarget;
                            }
                            #endregion
                        }

                        // 81 is 9 squared.
                        if (Vector3.SqrMagnitude(e.transform.value.position - target.transform.value.position) > 81f)
                        {
                            e.isStrafeMovement = false;
                        }
                    }
                }
            }
        }
    }
}

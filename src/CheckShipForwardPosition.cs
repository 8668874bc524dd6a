/*
 * Halts moving enemy navmesh agents that crowd a higher-ranked neighbour. Each frame, every
 * in-combat, non-monster enemy that is on the navmesh and moving looks for Enemy-layer colliders
 * within twice its agent radius. If any neighbour's avoidancePriority is lower than its own (lower
 * means more important for a NavMeshAgent), its destination is set to where it stands, so it
 * yields.
 */
using Entitas;
using Entitas.Unity;
using UnityEngine;
using ProjectStar;

public class CheckShipForwardPosition : IExecuteSystem
{
    readonly IGroup<GameEntity> entities;

    GameEntity target;

    ShipConfig config;

    AIContext aIContext;

    Contexts context;

    int waterArea;

    public CheckShipForwardPosition(Contexts contexts)
    {
        context = contexts;
        aIContext = contexts.aI;
        entities = contexts.game.GetGroup(GameMatcher
                .AllOf(GameMatcher.NavMeshAgent, GameMatcher.InCombatMode, GameMatcher.Enemy)
                .NoneOf(GameMatcher.Monster));
    }

    public void Execute()
    {
        float dt = Time.deltaTime;
        foreach (var e in entities)
        {
            if (e.navMeshAgent.value.isOnNavMesh == false || e.isMoving == false)
            {
                continue;
            }
            Collider[] others = Physics.OverlapSphere(e.transform.value.position
                , e.navMeshAgent.value.radius * 2, Constants.LayerMask.Enemy, QueryTriggerInteraction.Collide);

            foreach (var other in others)
            {
                GameEntity otherge = other.gameObject.GetEntityLink().entity as GameEntity;
                // The agent's own collider, if found, fails the strict less-than test and changes
                // nothing.
                if (otherge.navMeshAgent.value.avoidancePriority < e.navMeshAgent.value.avoidancePriority)
                {
                    e.agentDestination.value = e.transform.value.position;
                }
            }

        }
    }


}

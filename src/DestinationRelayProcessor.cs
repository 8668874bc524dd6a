/*
 * Fires destination-reached callbacks for nav mesh agents that have arrived. Each frame, it checks
 * entities that have a destination relay and are flagged as processing one. When the agent is on
 * the nav mesh, within stopping distance, has no pending path, has a complete path and has
 * near-zero velocity, the relay's events are dispatched and cleared, and the processing flag is
 * removed, so each arrival fires once.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class DestinationRelayProcessor : IExecuteSystem
{
    private GameContext context;
    private IGroup<GameEntity> entities;

    private List<GameEntity> buffer = new List<GameEntity>();

    public DestinationRelayProcessor(Contexts contexts)
    {
        this.context = contexts.game;

        this.entities = context.GetGroup(
                GameMatcher.AllOf(GameMatcher.DestinationRelay,
                    GameMatcher.ProcessingDestinationRelay));
    }

    public void Execute()
    {
        // GetEntities(buffer) copies the group into a list, because clearing
        // isProcessingDestinationRelay removes the entity from the group during the loop.
        foreach(GameEntity r in entities.GetEntities(buffer))
        {
            if(r.hasNavMeshAgent)
            {
                NavMeshAgent navMeshAgent = r.navMeshAgent.value;
                if(navMeshAgent.isOnNavMesh)
                {
                    if (navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance)
                    {
                        if (!navMeshAgent.pathPending)
                        {
                            if (navMeshAgent.pathStatus == NavMeshPathStatus.PathComplete)
                            {
                                if (navMeshAgent.velocity.sqrMagnitude < Constants.EPSILON)
                                {
                                    r.destinationRelay.reachedDestinationEvents.Dispatch();
                                    r.destinationRelay.reachedDestinationEvents.RemoveAll(true, true);
                                    r.isProcessingDestinationRelay = false;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}

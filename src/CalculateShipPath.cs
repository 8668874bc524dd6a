/*
 * Refreshes navigation paths for living, non-monster ships with a NavMeshAgent, in round-robin
 * order. Each frame handles a number of ships derived from draw distance and resumes where the
 * previous frame stopped. A separate ship path agent computes a path to the entity's destination,
 * and that path is stored for movement.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class CalculateShipPath : IExecuteSystem {
    readonly IGroup<GameEntity> entities;
    readonly List<GameEntity> buffer = new List<GameEntity>(64);

    GameEntity target;
    ShipConfig config;
    Contexts context;

    int waterArea;
    int shipsRoundRobinCount = 1;
    int currentIndex = 0;
    float cacheDrawDistance = 0f;

    public CalculateShipPath(Contexts contexts) {
        this.context = contexts;
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.NavMeshAgent, GameMatcher.Ship).NoneOf(GameMatcher.Monster, GameMatcher.Killed));
        waterArea = NavMesh.GetAreaFromName(Constants.NavAgents.waterAgent);
    }

    public void Execute() {
        var dtime = Time.deltaTime;
        if (entities.count == 0) {
            return;
        }

        entities.GetEntities(buffer);

        // The per-frame ship count is recomputed only when draw distance changes. For example,
        // 1.25 gives ceil((1.25 - 0.25) * 25) = 25 ships, and any value at or below 0.25 gives 1.
        if (cacheDrawDistance != context.config.drawDistance.value) {
            if (context.config.drawDistance.value > 0.25f) {
                shipsRoundRobinCount = Mathf.CeilToInt((context.config.drawDistance.value - .25f) * 25);
            } else {
                shipsRoundRobinCount = 1;
            }

            cacheDrawDistance = context.config.drawDistance.value;
        }

        for (int j = 0; j < shipsRoundRobinCount; j++) {
            if (currentIndex >= entities.count) {
                currentIndex = 0;
            }

            var iter = buffer[currentIndex];
            NavMeshAgent agent = iter.navMeshAgent.value;
            currentIndex++;

            // Returning here ends the whole frame's batch, not just this ship; the cursor has
            // already advanced, so the next frame continues with the next ship.
            if (!agent.isOnNavMesh) {
                return;
            }
            var aiE = context.aI.GetEntityWithGameEntity(iter);
            if (aiE == null) {
                return;
            }

            iter.agentPreviousDestination.value = iter.agentDestination.value;
            Vector3 target = Vector3.zero;

            NavMeshAgent shipAgent = iter.shipPathAgent.value;
            if (!shipAgent.pathPending) {
                if (!shipAgent.isOnNavMesh) {
                    return;
                }

                if (shipAgent.path.status != NavMeshPathStatus.PathInvalid) {
                    // The path agent is moved onto the ship before a new destination is requested,
                    // so the stored path is the one from the previous request.
                    shipAgent.transform.position = iter.transform.value.position;

                    iter.navPath.path = shipAgent.path;

                    shipAgent.SetDestination(iter.agentDestination.value);

                    if (iter.navPath.path.corners.Length > 1) {
                        // Corner 0 is the start position, so following begins at corner 1; a path
                        // with one corner or none resets the tilt and ends the batch.
                        iter.navPath.currPoint = 1;
                    } else {
                        iter.navPath.currPoint = 0;
                        iter.tilt.goal = 0;
                        return;
                    }
                }
            }
        }
    }
}

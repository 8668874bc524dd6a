/*
 * Moves following spirits with the nav agent toward a point short of their target. The target is
 * the spirit's own target, or player 0 if it has none. When that target is in the ship, the ship's
 * speed and follow distance are used. Agent speed is raised to match a faster target, and the path
 * is only replaced when the new stop point lies farther than the current destination.
 */
using UnityEngine;
using Entitas;
using ProjectStar;

public class UpdateSpiritPosition : IExecuteSystem
{
    private GameContext gameContext;
    private IGroup<GameEntity> entities;
    private GameEntity shipEntity;

    public UpdateSpiritPosition(Contexts context)
    {
        gameContext = context.game;
        entities = context.game.GetGroup(GameMatcher.AllOf(GameMatcher.NavMeshAgent, GameMatcher.Spirit, GameMatcher.Following));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            GameEntity target = null;
            if (e.hasTarget)
            {
                target = e.target.value;
            }
            else
            {
                // Player id 0 is the fallback target when the spirit has no target of its own.
                target = Contexts.sharedInstance.game.GetEntityWithPlayerId (0);
            }

            var agent = e.navMeshAgent.value;

            float followDistance = AddressableSingletonScriptableObject<GameConfig>.Instance.spiritConfig.FollowDistanceFromPlayer;
            float speed =  target.maxMoveSpeed.actual;
            float targetSpeed = target.moveSpeed.value;

            Vector3 vecToTarget = target.transform.value.position - e.transform.value.position;
            float vecToTargetSqrMag = vecToTarget.sqrMagnitude;

            if (target.isInShip)
            {
                followDistance = AddressableSingletonScriptableObject<GameConfig>.Instance.spiritConfig.FollowDistanceFromShip;
                speed = gameContext.playerShipEntity.maxMoveSpeed.actual;
                targetSpeed = gameContext.playerShipEntity.moveSpeed.value;

                if (gameContext.playerShipEntity.hasShipBoost)
                {
                    // Turns the boost's per-frame displacement into a speed: 0.2 units in a 0.02
                    // second frame gives 10.
                    targetSpeed = gameContext.playerShipEntity.velocityBuffer.value.magnitude * 1f / Time.deltaTime;
                }
            }

            agent.speed = speed;
            // allows spirit to match moving player/ship
            if (targetSpeed > speed)
            {
                // Agent speed becomes the larger of the two speeds, so the spirit can keep pace
                // with a boosting ship.
                agent.speed = targetSpeed;
            }
            else
            {
                // reset the initial acceleration so spirit knows what to do after moving faster than the target
                agent.acceleration = AddressableSingletonScriptableObject<GameConfig>.Instance.spiritConfig.acceleration;
            }

            // Compares the squared distance minus the stopping distance with the squared follow
            // distance. At distance 5 with stopping 1 and follow 3, 25 - 1 = 24 > 9, so the spirit
            // moves.
            e.isMoving = (vecToTargetSqrMag - agent.stoppingDistance) > (followDistance * followDistance);

            if (e.isMoving)
            {
                agent.radius = AddressableSingletonScriptableObject<GameConfig>.Instance.spiritConfig.agentRadius;
                agent.stoppingDistance = AddressableSingletonScriptableObject<GameConfig>.Instance.spiritConfig.agentStoppingDistance;

                Vector3 vecToTargetNormalized = vecToTarget.normalized;
                float vecMag = vecToTarget.magnitude - followDistance;
                // The destination is followDistance short of the target along the line to it. With
                // the spirit at the origin, the target at (10,0,0) and follow 3, it is (7,0,0).
                Vector3 destination = e.transform.value.position + vecToTargetNormalized * vecMag;

                e.facing.value = vecToTargetNormalized;

                float remainingDistance = (e.navMeshAgent.value.destination - e.transform.value.position).magnitude;

                // Skips SetDestination when the current path already reaches at least as far, so
                // the agent is not repathed every frame.
                if (vecMag > remainingDistance)
                {
                    if (targetSpeed > speed)
                    {
                        // high acceleration to match moving target
                        agent.acceleration = 9999f;
                    }

                    e.navMeshAgent.value.SetDestination(destination);
                }
            }
        }
    }
}

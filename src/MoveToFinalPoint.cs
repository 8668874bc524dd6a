/*
 * Pushes enemies that have a final point along their own transform's forward at their move speed
 * through the NavMeshAgent, skipping agents that are off the nav mesh; the direction component
 * plays no part.
 */
using Entitas;
using UnityEngine;
using UnityEngine.AI;

public class MoveToFinalPoint : IExecuteSystem
{
    private IGroup<GameEntity> entities;

    public MoveToFinalPoint(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.NavMeshAgent, GameMatcher.FinalPoint, GameMatcher.Enemy));
    }

    public void Execute()
    {
        var dt = Time.deltaTime;
        foreach (GameEntity entity in entities)
        {
            NavMeshAgent agent = entity.navMeshAgent.value;
            //Skip if agent is not on nav mesh
            if (!agent.isOnNavMesh) continue;
            
            agent.Move(entity.transform.value.forward * entity.moveSpeed.value * dt);
        }
    }
}

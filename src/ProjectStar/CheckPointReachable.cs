/*
 * Behavior tree action that fails when the entity's NavMeshAgent is off the mesh, and otherwise
 * succeeds. When the agent's computed path is only partial and the agent has stopped moving, it
 * writes the entity's current position into result.
 */
using BehaviorDesigner.Runtime.Tasks;
using SharedVector3 = BehaviorDesigner.Runtime.SharedVector3;
using SharedFloat = BehaviorDesigner.Runtime.SharedFloat;
using UnityEngine.AI;
using UnityEngine;
using Entitas;

namespace ProjectStar
{
    [TaskCategory("Project Star/Entity")]
    public class CheckPointReachable : Action
    {
        public SharedGameEntity entity;
        public SharedVector3 center;
        public SharedFloat radius;
        public SharedVector3 result;

        public override TaskStatus OnUpdate()
        {
            NavMeshAgent agent = entity.Value.navMeshAgent.value;
            if (!agent.isOnNavMesh)
                return TaskStatus.Failure;
            if (entity.Value.isInCombatMode)
                return TaskStatus.Success; // 何もしない

            // A false pathPending means the path has finished computing, so a partial status here
            // reflects the final result.
            if (!agent.pathPending && agent.pathStatus == NavMeshPathStatus.PathPartial)
            {
                // A squared speed at or below EPSILON counts as stopped, which avoids taking a
                // square root.
                if (agent.velocity.sqrMagnitude <= Constants.EPSILON)
                {
                    result.Value = entity.Value.transform.value.position;
                }
            }

            return TaskStatus.Success;
        }
    }
}

/*
 * Applies a strafe destination. Ships take it as their agent destination, but only outside combat
 * mode. Other entities set it on their NavMeshAgent directly on every update, with no throttle.
 * Fails while the agent is off the navmesh.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using UnityEngine.AI;

namespace ProjectStar
{
	[TaskCategory("Project Star/Entity")]
	public class StrafeMode : Action
	{
		public SharedGameEntity entity;
		public SharedVector3 destination;
		public SharedFloat stoppingDistance;
		public SharedVector3 currentDestination;

		public override TaskStatus OnUpdate()
		{
			NavMeshAgent navMeshAgent = entity.Value.navMeshAgent.value;
			if (!navMeshAgent.isOnNavMesh)
			{
				return TaskStatus.Failure;
			}

			if (entity.Value.isShip)
			{
				if (!entity.Value.isInCombatMode)
				{
					entity.Value.agentDestination.value = destination.Value;
				}
			}
			else
			{
				navMeshAgent.SetDestination(destination.Value);
			}

			return TaskStatus.Success;
		}
	}
}

/*
 * Passes the destination on to the entity's movement. Ships store it as their agent destination,
 * but only outside combat mode. Other entities send it through NavMeshHelper at most once every
 * 0.2 seconds, unless in combat. Fails when the agent is off the navmesh.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace ProjectStar
{
	[TaskCategory("Project Star/Entity")]
	public class SetNavMeshAgentDestination : Action
	{
		public SharedGameEntity entity;
		public SharedVector3 destination;
		public SharedFloat stoppingDistance;
		public SharedVector3 currentDestination;

		public SharedFloat timeSincelastUpdate;

		public override TaskStatus OnUpdate()
		{
			if (!entity.Value.navMeshAgent.value.isOnNavMesh)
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
				// The shared timestamp provides the throttle; combat mode bypasses it and updates
				// on every tick.
				bool isThrottle = (Time.realtimeSinceStartup - timeSincelastUpdate.Value) > 0.2f;
				if (isThrottle || entity.Value.isInCombatMode)
				{
					timeSincelastUpdate.Value = Time.realtimeSinceStartup;
					NavMeshHelper.SetMovementDestination(entity.Value, destination.Value);
				}
			}

			return TaskStatus.Success;
		}
	}
}

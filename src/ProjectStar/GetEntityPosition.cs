/*
 * Computes a point on the line from self to the target, stopping 0.08 units short of the target,
 * and stores it as both the result and self's agent destination. For example, a target 10 units
 * away gives a point 9.92 units along.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace ProjectStar
{
	[TaskCategory("Project Star/Entity")]
	public class GetEntityPosition : Action
	{
		public SharedGameEntity entity;
		public SharedGameEntity self;
		public SharedVector3 result;

		public override TaskStatus OnUpdate()
		{
			GameEntity target = entity.Value;
			GameEntity gameEntity = self.Value;
			var targetPos = target.transform.value.position;

			var c = targetPos - gameEntity.transform.value.position;
			var direction = c.normalized;
			var distance = c.magnitude - 0.08f;
			result.Value = gameEntity.transform.value.position + direction * distance;
			gameEntity.agentDestination.value = result.Value;

			return TaskStatus.Success;
		}
	}
}

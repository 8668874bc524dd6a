/*
 * Writes the entity's stored ship movement point to result, giving a destination to move back to.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace ProjectStar
{
	[TaskCategory("Project Star/Entity")]
	public class ReturnToPreviousPoint : Action
	{
		public SharedGameEntity entity;
		public SharedVector3 result;

		public override TaskStatus OnUpdate()
		{
			GameEntity gameEntity = entity.Value;
			result.Value = gameEntity.shipMovementPoint.value;

			return TaskStatus.Success;
		}
	}
}

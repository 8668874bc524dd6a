/*
 * Behavior tree condition that succeeds while the shared game entity is flagged as attacking, and
 * fails otherwise.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace ProjectStar
{
	[TaskCategory("Project Star/Entity")]
	public class EntityIsAttacking : Conditional
	{
		public SharedGameEntity entity;

		public override TaskStatus OnUpdate()
		{
			GameEntity gameEntity = entity.Value;
			if (!gameEntity.isAttacking)
			{
				return TaskStatus.Failure;
			}

			return TaskStatus.Success;
		}
	}
}

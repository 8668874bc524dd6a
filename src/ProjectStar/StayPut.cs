/*
 * Sets result to the entity's current position, so a move to result keeps the entity where it is.
 * Always succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace ProjectStar
{
	[TaskCategory("Project Star/Entity")]
	public class StayPut : Action
	{
		public SharedGameEntity entity;
		public SharedFloat fleeRadius;
		public SharedVector3 result;
		public SharedFloat timeSinceUpdate;

		public override void OnAwake()
		{
			base.OnAwake();
		}

		public override TaskStatus OnUpdate()
		{
			GameEntity target = entity.Value;
			result.Value = target.transform.value.position;
			return TaskStatus.Success;
		}
	}
}

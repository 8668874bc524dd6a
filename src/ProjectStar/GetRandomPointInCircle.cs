/*
 * Picks a uniformly random point inside the horizontal disc of the given radius around center,
 * keeps center's height, and stores it in result.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace ProjectStar
{
	[TaskCategory("Project Star/Math")]
	public class GetRandomPointInCircle : Action
	{
		public SharedGameEntity entity;
		public SharedVector3 center;
		public SharedFloat radius;
		public SharedVector3 result;

		public override TaskStatus OnUpdate()
		{
			GameEntity gameEntity = entity.Value;

			var rand = UnityEngine.Random.insideUnitCircle * radius.Value;
			result.Value = center.Value + new Vector3(rand.x, 0 , rand.y);

			return TaskStatus.Success;
		}
	}
}

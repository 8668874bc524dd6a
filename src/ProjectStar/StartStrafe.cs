/*
 * Starts strafing once the entity is within 7 units of the target. It picks one of three lanes at
 * random and sets a destination around the target, rotated 15 degrees from the line back to self.
 * Fails when the entity is already strafing or too far away.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using UnityEngine.AI;

namespace ProjectStar
{
	[TaskCategory("Project Star/Entity")]
	public class StartStrafe : Action
	{
		public SharedGameEntity entity;
		public SharedGameEntity target;
		public override TaskStatus OnUpdate()
		{
			GameEntity gameEntity = entity.Value;
			if (gameEntity.isStrafeMovement)
			{
				return TaskStatus.Failure;
			}

			var toTarget = target.Value.transform.value.position - gameEntity.transform.value.position;
			var sqrMag = toTarget.sqrMagnitude;
			if (sqrMag < 7 * 7)
			{
				gameEntity.isStrafeMovement = true;

				var p0 = gameEntity.transform.value.position - target.Value.transform.value.position;
				// Ignores the y offset to the target, so the direction stays horizontal.
				p0.y = 0f;

				float mag = p0.magnitude;
				var v = p0 / mag;
				// The int range gives lanes 0 to 2. Lane 1 turns -15 degrees and lanes 0 and 2
				// turn +15 degrees; the radius from the target is 4, 5.5 or 7 units.
				gameEntity.strafeLane.value = UnityEngine.Random.Range(0, 3);

				int a = 15;
				if (gameEntity.strafeLane.value == 1)
				{
					a *= -1;
				}

				var rot = Quaternion.Euler(0, a, 0);

				v = rot * v;

				gameEntity.agentDestination.value = (v * (4 + gameEntity.strafeLane.value * 1.5f)) + target.Value.transform.value.position;

				return TaskStatus.Success;
			}

			return TaskStatus.Failure;

		}
	}
}

/*
 * Behavior tree action that keeps running while the entity's AI entity holds a selected attack,
 * and succeeds once that component is gone.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace ProjectStar
{
	[TaskCategory("Project Star/Entity")]
	public class ExecuteMonsterAttack : Action
	{
		public SharedGameEntity entity;

		public override TaskStatus OnUpdate()
		{
			GameEntity gameEntity = entity.Value;
			var aiContext = Contexts.sharedInstance.aI;
			AIEntity aiEntity = aiContext.GetEntityWithGameEntity(gameEntity);
			if (!aiEntity.hasSelectedAttack)
			{
				return TaskStatus.Success;
			}
			return TaskStatus.Running;
		}
	}
}

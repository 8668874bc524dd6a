/*
 * Fails for units configured as non-retaliating and succeeds for all others, so a tree can branch
 * on it.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace ProjectStar
{
	[TaskCategory("Project Star/Entity")]
	public class IsExcludedFromCombat : Action
	{
		public SharedGameEntity entity;

		public override TaskStatus OnUpdate()
		{
			GameEntity gameEntity = entity.Value;
			if (gameEntity.unitConfig.value.isNonRetaliate)
			{
				return TaskStatus.Failure;
			}
			return TaskStatus.Success;
		}
	}
}

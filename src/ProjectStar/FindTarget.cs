/*
 * Copies the AI entity's current target into the shared variable. It falls back to player 0 when
 * there is no target, or when the current target is killed. It succeeds even with no AI entity,
 * leaving the variable unchanged.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace ProjectStar
{
	[TaskCategory("Project Star/Entity")]
	public class FindTarget : Action
	{
		public SharedGameEntity entity;
		public SharedGameEntity targetEntity;

		public override TaskStatus OnUpdate()
		{
			GameEntity gameEntity = entity.Value;
			AIEntity aiEntity = Contexts.sharedInstance.aI.GetEntityWithGameEntity(gameEntity);
			if (aiEntity == null)
			{
				return TaskStatus.Success;
			}
			var p0 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
			if (aiEntity.targetGameEntity.value != null)
			{
				targetEntity.Value = aiEntity.targetGameEntity.value;
			}
			else
			{
				targetEntity.Value = p0;
			}

			// Player 0 is kept as the target even when it is killed.
			if (targetEntity.Value.isKilled && targetEntity.Value != p0)
			{
				targetEntity.Value = p0;
			}
			return TaskStatus.Success;
		}
	}
}

/*
 * Chooses which player the entity flees from. Player 0 is the default; player 1 is chosen when
 * that player is alive and either closer, or player 0 is killed. The choice is written to both the
 * shared target variable and the AI entity's target.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace ProjectStar
{
	[TaskCategory("Project Star/Entity")]
	public class FindFleeTarget : Action
	{
		public SharedGameEntity entity;
		public SharedGameEntity targetEntity;

		public override TaskStatus OnUpdate()
		{
			GameEntity gameEntity = entity.Value;
			AIEntity aiEntity = Contexts.sharedInstance.aI.GetEntityWithGameEntity(gameEntity);
			var player1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
			targetEntity.Value = player1;
			var player2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

			if ((player2 != null) && !player2.isKilled)
			{
				// Squared distances are enough to tell which player is nearer, without a square
				// root.
				var d1 = Vector3.SqrMagnitude(aiEntity.gameEntity.value.transform.value.position - player1.transform.value.position);
				var d2 = Vector3.SqrMagnitude(aiEntity.gameEntity.value.transform.value.position - player2.transform.value.position);
				if (d2 < d1)
				{
					targetEntity.Value = player2;
				}

				if (player1.isKilled)
				{
					targetEntity.Value = player2;
				}
			}

			aiEntity.targetGameEntity.value = targetEntity.Value;
			return TaskStatus.Success;
		}
	}
}

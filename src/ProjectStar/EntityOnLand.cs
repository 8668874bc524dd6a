/*
 * Keeps an entity's agent destination near the reachable end of a path toward its target, where
 * the path is restricted to the water navmesh area. The entity backs away when it gets too close
 * to that point. GetDestination plans the path and takes its last corner.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using UnityEngine.AI;

namespace ProjectStar
{
	[TaskCategory("Project Star/Entity")]
	public class EntityOnLand : Action
	{
		public SharedGameEntity entity;
		public SharedGameEntity target;
		private NavMeshPath path = new NavMeshPath();
		private int waterArea = NavMesh.GetAreaFromName(Constants.NavAgents.waterAgent);
		Vector3 dest;

		public override TaskStatus OnUpdate()
		{
			GameEntity gameEntity = entity.Value;
			if (!gameEntity.isMoving)
			{
				gameEntity.agentDestination.value = GetDestination();
			}
			dest = gameEntity.agentDestination.value;
			var pos = gameEntity.transform.value.position;
			var v = dest - pos;
			var sqrMag = v.sqrMagnitude;
			// Within 3 units of the destination, the entity steps 5 units back from the path's end
			// point. Beyond 4 units it re-targets that point. Between 3 and 4 units the
			// destination is kept.
			if (sqrMag < 3 * 3)
			{
				dest = GetDestination();
				v = dest - pos;
				var n = v.normalized;
				gameEntity.agentDestination.value = pos - n * 5;
			}
			else if (sqrMag > 4 * 4)
			{
				gameEntity.agentDestination.value = GetDestination();
			}
			return TaskStatus.Success;
		}

		private Vector3 GetDestination()
		{
			var gameEntity = entity.Value;
			path.ClearCorners();
			// The area mask has only the water area bit set; when no path is found, the world
			// origin is returned.
			bool has = NavMesh.CalculatePath(gameEntity.transform.value.position, target.Value.transform.value.position, 1 << waterArea, path);
			if (has)
			{
				return path.corners[path.corners.Length - 1];
			}
			return Vector3.zero;
		}
	}
}

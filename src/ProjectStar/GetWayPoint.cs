/*
 * Moves an entity through a list of waypoint objects. Each update writes the current waypoint's
 * position to result, and advances to the next waypoint once the entity is close enough. Active,
 * non-null waypoints are copied into actualWaypoints on first use. The shared index persists
 * across calls and wraps to zero past the end.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using System.Collections.Generic;
using UnityEngine;

namespace ProjectStar
{
	[TaskCategory("Project Star/Entity")]
	public class GetWayPoint : Action
	{
		public SharedGameEntity entity;
		public SharedVector3 center;
		public SharedFloat radius;
		public SharedVector3 result;
		public SharedGameObjectList waypoints;
		public SharedInt currentWaypoint = 0;
		public SharedFloat arriveDistance = 0.5f;

		List<GameObject> actualWaypoints;

		public override void OnAwake()
		{
			if (waypoints.Value == null)
			{
				actualWaypoints = new List<GameObject>();
				return;
			}
			if (waypoints.Value.Count > 0)
			{
				// Uses the configured index directly on the raw list before filtering, so the
				// first result comes from the unfiltered list.
				var obj0 = waypoints.Value[currentWaypoint.Value];
				if (obj0 != null)
				{
					result.Value = waypoints.Value[currentWaypoint.Value].transform.position;
				}
			}
			actualWaypoints = new List<GameObject>();
		}

		public override void OnBehaviorComplete()
		{
			base.OnBehaviorComplete();
			if (actualWaypoints != null)
			{
				// Clearing the list makes the next update gather the active waypoints again.
				actualWaypoints.Clear();
			}
		}

		public override TaskStatus OnUpdate()
		{
			if (waypoints.Value == null)
			{
				return TaskStatus.Failure;
			}
			if (waypoints.Value.Count == 0)
			{
				return TaskStatus.Failure;
			}

			// The list is built once and then reused; objects that are null or inactive in the
			// hierarchy are left out.
			if (actualWaypoints.Count == 0)
			{
				foreach (var item in waypoints.Value)
				{
					if ((item != null) && item.activeInHierarchy)
					{
						actualWaypoints.Add(item);
					}
				}
			}

			if (actualWaypoints.Count == 0)
			{
				return TaskStatus.Failure;
			}

			GameEntity gameEntity = entity.Value;
			// The shared index can exceed the filtered count, for example when fewer waypoints
			// pass the filter, so it is reset to zero.
			if (currentWaypoint.Value >= actualWaypoints.Count)
			{
				currentWaypoint.Value = 0;
			}
			if (HasArrived(gameEntity))
			{
				currentWaypoint.Value++;
				if (currentWaypoint.Value >= actualWaypoints.Count)
				{
					currentWaypoint.Value = 0;
				}
			}
			result.Value = actualWaypoints[currentWaypoint.Value].transform.position;

			return TaskStatus.Success;
		}

		bool HasArrived(GameEntity e)
		{
			if (!e.hasNavMeshAgent)
			{
				return false;
			}
			float distance;
			if (e.navMeshAgent.value.pathPending)
			{
				// A large squared distance, so the entity is normally treated as not arrived while
				// its path is still being computed.
				distance = 100;
			}
			else
			{
				distance = (actualWaypoints[currentWaypoint.Value].transform.position - transform.position).sqrMagnitude;
			}
			// The arrival radius is 1.5 times the agent's stopping distance and is compared
			// squared; a stopping distance of 2 gives 3, so anything within 3 units counts. The
			// distance is measured from this task's own transform.
			arriveDistance.Value = entity.Value.navMeshAgent.value.stoppingDistance * 1.5f;
			return (distance <= (arriveDistance.Value * arriveDistance.Value));
		}
	}
}

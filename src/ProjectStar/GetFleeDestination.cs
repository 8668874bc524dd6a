/*
 * Chooses where an entity flees from a player. OnUpdate fans seven directions around the line
 * pointing away from the player and schedules a batch of sphere casts along them. OnEnd waits for
 * that job, picks the direction with the most open space, writes it to result and marks the entity
 * as fleeing. The native arrays are allocated in OnAwake and disposed in OnBehaviorComplete after
 * any pending job completes. OnUpdate must run before OnEnd, and the arrays must match
 * angleOffsets in length.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Unity.Collections;
using Unity.Jobs;
using UnityEngine;
using UnityEngine.AI;

namespace ProjectStar
{
	[TaskCategory("Project Star/Entity")]
	public class GetFleeDestination : Action
	{
		public SharedGameEntity entity;
		public SharedGameEntity targetEntity;
		public SharedFloat fleeRadius;
		public SharedVector3 result;
		public SharedFloat timeSinceUpdate;

		/// <summary>
		/// Degrees around the vertical axis, from straight away outward in alternating directions;
		/// the seven entries match the native array sizes.
		/// </summary>
		int[] angleOffsets = new int[] { 0, 10, -10, 20, -20, 30, -30 };

		RaycastHit[] m_Results = new RaycastHit[3];
		RaycastHit[] m_Results2 = new RaycastHit[3];

		/// <summary>
		/// Persistent native buffers with one slot per angle offset, shared between the scheduled
		/// job and OnEnd.
		/// </summary>
		NativeArray<SpherecastCommand> _raycastCommands;
		NativeArray<RaycastHit> _raycastHits;
		JobHandle _jobHandle;

		public override void OnAwake()
		{
			base.OnAwake();
			_raycastCommands = new NativeArray<SpherecastCommand>(7, Allocator.Persistent);
			_raycastHits = new NativeArray<RaycastHit>(7, Allocator.Persistent);
		}

		public override void OnBehaviorComplete()
		{
			base.OnBehaviorComplete();
			_jobHandle.Complete();
			_raycastCommands.Dispose();
			_raycastHits.Dispose();
		}

		public override TaskStatus OnUpdate()
		{
			GameEntity target = entity.Value;
			GameEntity player = targetEntity.Value;
			var v1 = target.transform.value.position - player.transform.value.position;
			var layerMask = Constants.LayerMask.wallMovementBlocks;
			// Entities with the water trait use a different blocking layer mask.
			if(target.isWaterTrait)
				layerMask = Constants.LayerMask.chargerBlocks;
			for (int i = 0; i < angleOffsets.Length; ++i)
			{
				// The point sits at fleeRadius from the player, rotated from the player-to-entity
				// direction. The cast runs from the entity toward it with a 0.3 radius sphere,
				// reaching 20% past fleeRadius.
				var targetPoint = player.transform.value.position + Quaternion.AngleAxis(angleOffsets[i], Vector3.up) * v1.normalized * fleeRadius.Value;
				var d = targetPoint - target.transform.value.position;

				var queryParameters = new QueryParameters { layerMask = layerMask, hitMultipleFaces = false };
				_raycastCommands[i] = new SpherecastCommand(target.transform.value.position,
					0.3f, d.normalized, fleeRadius.Value * 1.2f, layerMask);
			}

			// The batch may run off the main thread, so its hits are read only after Complete in
			// OnEnd.
			_jobHandle = SpherecastCommand.ScheduleBatch(_raycastCommands, _raycastHits, 1);
			return TaskStatus.Success;
		}

		public override void OnEnd()
		{
			base.OnLateUpdate();
			// Waits for the sphere casts so that _raycastHits is filled before it is read.
			_jobHandle.Complete();

			float maxDistance = 0;
			GameEntity target = entity.Value;

			var playerPos = targetEntity.Value.transform.value.position;
			var d = target.transform.value.position - playerPos;
			Vector3 directionToMove = target.transform.value.position;
			for (int i = 0; i < angleOffsets.Length; ++i)
			{
				float distance = 100;
				Vector3 point = target.transform.value.position;
				// No hit means the direction is clear for the full cast length of 1.2 times
				// fleeRadius, which beats any hit distance.
				if (_raycastHits[i].collider == null)
				{
					distance = fleeRadius.Value * 1.2f;
					point = playerPos + Quaternion.AngleAxis(angleOffsets[i], Vector3.up) * d.normalized * fleeRadius.Value;
				}
				else
				{
					distance = _raycastHits[i].distance;
					point = _raycastHits[i].point;
				}

				// The strict comparison keeps the earliest offset on ties, so directions nearest
				// to straight away win.
				if (distance > maxDistance)
				{
					maxDistance = distance;
					directionToMove = point;
					// A candidate farther than fleeRadius from the player is pulled back to the
					// point at fleeRadius along that offset.
					if ((directionToMove - playerPos).sqrMagnitude > fleeRadius.Value * fleeRadius.Value)
					{
						directionToMove = playerPos + Quaternion.AngleAxis(angleOffsets[i], Vector3.up) * d.normalized * fleeRadius.Value;
					}
				}
			}
			result.Value = directionToMove;

			// With under one unit of space in every direction, plain raycasts try the two sides
			// perpendicular to the away direction. The right side is taken unless the left hit is
			// farther, or the left is clear while the right was blocked.
			if (maxDistance < 1)
			{
				var layerMask = Constants.LayerMask.wallMovementBlocks;
				if (target.isWaterTrait)
					layerMask = Constants.LayerMask.chargerBlocks;

				RaycastHit hit = new RaycastHit();
				bool hitRight = Physics.Raycast(target.transform.value.position, Quaternion.AngleAxis(90, Vector3.up) * d.normalized, out hit,
					fleeRadius.Value, layerMask, QueryTriggerInteraction.Ignore);

				float vectorRight = fleeRadius.Value;
				Vector3 pointRight = target.transform.value.position + Quaternion.AngleAxis(90, Vector3.up) * d.normalized * fleeRadius.Value;
				if (hitRight)
				{
					vectorRight = hit.distance;
					pointRight = hit.point;
				}
				else
				{
					vectorRight = fleeRadius.Value;
					pointRight = target.transform.value.position + Quaternion.AngleAxis(90, Vector3.up) * d.normalized * fleeRadius.Value;
				}

				var left = Physics.Raycast(target.transform.value.position, Quaternion.AngleAxis(-90, Vector3.up) * d.normalized, out hit,
					fleeRadius.Value, layerMask, QueryTriggerInteraction.Ignore);
				if (left)
				{
					if (hit.distance > vectorRight)
					{
						pointRight = hit.point;
					}
				}
				else if(fleeRadius.Value > vectorRight)
				{
					pointRight = target.transform.value.position + Quaternion.AngleAxis(-90, Vector3.up) * d.normalized * fleeRadius.Value;
				}

				result.Value = pointRight;
			}

			target.isFleeing = true;

			if (target.unitConfig.value.overrideFleeSpeed)
			{
				// The configured flee speed is scaled by the entity's speed modifier.
				target.navMeshAgent.value.speed = target.unitConfig.value.fleeSpeed * GameplayHelper.GetEntitySpeedModifier(gameObject);
			}

			target.ReplaceTarget(targetEntity.Value);
			// Stored 0.3 seconds behind the current real time, so elapsed-time checks that read it
			// start 0.3 seconds in.
			timeSinceUpdate.Value = Time.realtimeSinceStartup - 0.3f;
		}
	}
}

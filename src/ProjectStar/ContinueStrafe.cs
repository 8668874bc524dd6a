/*
 * Behavior tree action that keeps a strafing entity circling its target. It fails unless strafing
 * is on, picks a new destination around the target whenever the entity gets close to its current
 * one, and switches strafing off once the target is more than 9 units away.
 */
using BehaviorDesigner.Runtime.Tasks;
using SharedVector3 = BehaviorDesigner.Runtime.SharedVector3;
using SharedFloat = BehaviorDesigner.Runtime.SharedFloat;
using UnityEngine.AI;
using UnityEngine;
using Entitas;

namespace ProjectStar
{
    [TaskCategory("Project Star/Entity")]
    public class ContinueStrafe : Action
    {
        public SharedGameEntity entity;
        public SharedGameEntity target;
        /// <summary>
        /// One slot is enough because the overlap test only needs to know whether any collider was
        /// hit.
        /// </summary>
        private Collider[] colliders = new Collider[1];
        private Vector3 prevDirection = default;

        public override TaskStatus OnUpdate()
        {
            var entityEntity = entity.Value;
            if (!entityEntity.isStrafeMovement)
            {
                return TaskStatus.Failure;
            }

            var agentDestination = entityEntity.agentDestination.value;
            // A squared distance under 5 means the entity is within about 2.24 units of its
            // destination.
            if (Vector3.SqrMagnitude(entityEntity.transform.value.position - agentDestination) < 5f)
            {
                // 進行方向を決める
                var targetPosition = target.Value.transform.value.position;

                var forward = entityEntity.transform.value.position - targetPosition;
                // This zeroes y, so the direction stays on the horizontal plane.
                forward.y = 0f;
                var scalar = forward.magnitude;
                var unitForward = forward / scalar;
                // Lane 1 rotates by -35 degrees and other lanes by +35. The radius used below is 4
                // + 1.8 × lane, so lane 0 gives 4 units and lane 1 gives 5.8.
                var strafeLane = 35;
                if (entityEntity.strafeLane.value == 1)
                    strafeLane *= -1;
                // 自分から見たターゲットの方向ベクトルと、自分から見たターゲットの方向からT度回転したベクトル
                var candidateDirection = Quaternion.Euler(0f, strafeLane, 0f) * unitForward;

                // A repeated direction is turned a further 5 × 35 = 175 degrees, so the entity
                // does not pick the same spot twice in a row.
                if (prevDirection == candidateDirection)
                {
                    candidateDirection = Quaternion.Euler(0f, strafeLane * 5, 0f) * candidateDirection;
                }
                prevDirection = candidateDirection;

                entityEntity.agentDestination.value = candidateDirection * (4f + (entityEntity.strafeLane.value * 1.8f)) + targetPosition;

                var layerMask = Constants.LayerMask.GroundCheck;
                if (Physics.OverlapSphereNonAlloc(entityEntity.agentDestination.value, entityEntity.navMeshAgent.value.radius, colliders, layerMask, QueryTriggerInteraction.Ignore) > 0)
                {
                    // On a hit, the destination becomes the point opposite the entity across the
                    // target. For example, with the target at the origin and the entity at (3, 0,
                    // 4), the new destination is (-3, 0, -4).
                    entityEntity.agentDestination.value = targetPosition - forward;
                }
            }

            if (Vector3.SqrMagnitude(entityEntity.transform.value.position - target.Value.transform.value.position) > (9f * 9f))
            {
                entityEntity.isStrafeMovement = false;
            }
            return TaskStatus.Success;
        }

    }
}

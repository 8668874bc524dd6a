/*
 * Behavior tree condition that succeeds when the target is strictly closer than the given distance
 * in full 3D, using squared distances. For units that override flee speed, it also updates flee
 * state. Out of range, it restores the normal speed and the global monster acceleration and clears
 * fleeing. In range, it stores the squared distance as the fleeing distance.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace ProjectStar
{
    [TaskCategory("Project Star/Entity")]
    public class TargetIsWithinDistance : Conditional
    {
        public SharedGameEntity entity;
        public SharedGameEntity targetEntity;
        public SharedFloat distance;


        public override TaskStatus OnUpdate()
        {
            GameEntity currentEntity = entity.Value;

            Vector3 targetPos = targetEntity.Value.transform.value.position;
            Vector3 currPos = currentEntity.transform.value.position;

            float sqrDistance = Vector3.SqrMagnitude(targetPos - currPos);
            float compareSqrMag = distance.Value * distance.Value;
            // The comparison is strict, so a target exactly at the distance fails, unlike the
            // inclusive check in NavmeshReachedDestination.
            bool result = sqrDistance < compareSqrMag;

            if(!result && currentEntity.unitConfig.value.overrideFleeSpeed)
            {
                currentEntity.navMeshAgent.value.speed = currentEntity.unitConfig.value.moveSpeed * GameplayHelper.GetEntitySpeedModifier(gameObject);
                currentEntity.isFleeing = false;
                currentEntity.navMeshAgent.value.acceleration = GameConfig.Instance.globalMonsterConfig.acceleration;
            }

            if(result && currentEntity.unitConfig.value.overrideFleeSpeed)
            {
                // The component is added on first use and then updated in place. The stored value
                // is squared, so a target 3 units away records 9.
                if(!currentEntity.hasFleeingDistanceFromTarget)
                {
                    currentEntity.AddFleeingDistanceFromTarget(sqrDistance);
                }

                else
                {
                    currentEntity.fleeingDistanceFromTarget.value = sqrDistance;
                }
            }

            return !result ? TaskStatus.Failure : TaskStatus.Success;
        }
    }
}

/*
 * Behavior tree condition that checks whether the entity is within a threshold of a destination on
 * the horizontal plane. It compares squared distances to avoid a square root and also writes the
 * result to the optional reachedDestination output.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace ProjectStar
{
    [TaskCategory("Project Star/Entity")]
    public class NavmeshReachedDestination : Conditional
    {
        public SharedGameEntity entity;
        public SharedVector3 destination;
        public SharedFloat distanceThreshold;

        // Output
        public SharedBool reachedDestination;


        public override TaskStatus OnUpdate()
        {
            Vector3 currentPos = entity.Value.transform.value.position;
            Vector3 destVec = destination.Value;
            // Zeroing y on both copies ignores height. For example, from (3,5,4) to (0,0,0) with
            // threshold 5 gives 25 <= 25, so the task succeeds.
            currentPos.y = destVec.y = 0;

            float sqrDistance = Vector3.SqrMagnitude(currentPos - destVec);
            float compareSqrMag = distanceThreshold.Value * distanceThreshold.Value;
            bool result = sqrDistance <= compareSqrMag;
            if (!reachedDestination.IsNone)
            {
                reachedDestination.Value = result;
            }
            return !result ? TaskStatus.Failure : TaskStatus.Success;
        }
    }
}

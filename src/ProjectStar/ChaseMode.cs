/*
 * Behavior tree action that sets the entity's navigation destination to the target's current
 * position on every update and always succeeds.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace ProjectStar
{
    [TaskCategory("Project Star/Entity")]
    public class ChaseMode : Action
    {
        public SharedGameEntity entity;
        public SharedGameEntity target;
        public override TaskStatus OnUpdate()
        {
            entity.Value.agentDestination.value = target.Value.transform.value.position;

            return TaskStatus.Success;
        }
    }
}

/*
 * Behavior tree condition that succeeds only when the entity's unit config has a flee radius above
 * zero. A radius of zero or below makes it fail.
 */
namespace ProjectStar
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Project Star/Entity")]
    public class EntityWillFlee : BehaviorDesigner.Runtime.Tasks.Conditional
    {
        public SharedGameEntity entity;


        public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
        {
            return entity.Value.unitConfig.value.fleeRadius > 0 ? BehaviorDesigner.Runtime.Tasks.TaskStatus.Success : BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
    }
}

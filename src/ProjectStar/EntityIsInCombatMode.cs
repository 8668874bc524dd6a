/*
 * Behavior tree condition that succeeds while the entity is in combat mode and fails otherwise. On
 * failure it also clears the fleeing flag. For units that override flee speed, it also sets the
 * nav agent speed back to the configured move speed times the entity's speed modifier.
 */
namespace ProjectStar
{
    [BehaviorDesigner.Runtime.Tasks.TaskCategory("Project Star/Entity")]
    public class EntityIsInCombatMode : BehaviorDesigner.Runtime.Tasks.Conditional
    {
        public SharedGameEntity entity;


        public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
        {
            GameEntity targetEntity = entity.Value;

            if(!targetEntity.isInCombatMode)
            {
                targetEntity.isFleeing = false;

                if(targetEntity.unitConfig.value.overrideFleeSpeed)
                {
                    targetEntity.navMeshAgent.value.speed = targetEntity.unitConfig.value.moveSpeed * GameplayHelper.GetEntitySpeedModifier(gameObject);
                }
            }

            return targetEntity.isInCombatMode ? BehaviorDesigner.Runtime.Tasks.TaskStatus.Success : BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
    }
}

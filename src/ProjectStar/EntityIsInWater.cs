/*
 * Behavior tree condition that succeeds when the entity is in water or aboard a ship, and fails
 * otherwise. It changes no state.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace ProjectStar
{
    [TaskCategory("Project Star/Entity")]
    public class EntityIsInWater : Conditional
    {
        public SharedGameEntity entity;


        public override TaskStatus OnUpdate()
        {
            GameEntity targetEntity = entity.Value;
            return targetEntity.isinWater || targetEntity.isInShip ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}

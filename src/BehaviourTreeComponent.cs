using Entitas;

/// <summary>
/// Behavior Designer tree attached to a game entity.
/// </summary>
[Game]
public class BehaviourTreeComponent : IComponent
{
    public BehaviorDesigner.Runtime.BehaviorTree value;
}

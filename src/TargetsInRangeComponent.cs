using Entitas;

/// <summary>
/// Array of game entities held by an AI entity.
/// </summary>
[AI]
public class TargetsInRangeComponent : IComponent 
{
    public GameEntity[] value;
}

using Entitas;

/// <summary>
/// Target of the AI state; CanAttack returns false while it is null.
/// </summary>
[AI]
public class TargetGameEntityComponent : IComponent 
{
    public GameEntity value;
}

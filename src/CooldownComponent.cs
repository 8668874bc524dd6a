using Entitas;

/// <summary>
/// CanAttack skips any attack entity that still has this component.
/// </summary>
[AI]
public class CooldownComponent : IComponent 
{
    public float value;
}

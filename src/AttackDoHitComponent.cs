using Entitas;

/// <summary>
/// Flag component in the Game context with no data.
/// </summary>
[Game]
public class AttackDoHitComponent : IComponent
{
}

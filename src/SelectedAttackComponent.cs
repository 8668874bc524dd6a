using Entitas;

/// <summary>
/// Holds the chosen UnitAttackConfig.
/// </summary>
[AI]
public class SelectedAttackComponent : IComponent 
{
    public UnitAttackConfig value;
}

using Entitas;
using ProjectStar;

/// <summary>
/// Holds the chosen UnitAttackConfig.
/// </summary>
[AI]
public class SelectedAttackComponent : IComponent 
{
    public UnitAttackConfig value;
}

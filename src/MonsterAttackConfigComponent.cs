using Entitas;
using ProjectStar;

/// <summary>
/// Holds a UnitAttackConfig for an AI entity.
/// </summary>
[AI]
public class MonsterAttackConfigComponent : IComponent 
{
    public UnitAttackConfig value;
}

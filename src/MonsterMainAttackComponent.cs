using Entitas;

/// <summary>
/// Attack definition that CanAttack evaluates each call.
/// </summary>
[AI]
public class MonsterMainAttackComponent : IComponent 
{
    public EnemyMainAttack value;
}

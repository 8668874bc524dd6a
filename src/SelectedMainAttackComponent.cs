using Entitas;

/// <summary>
/// Attack chosen by CanAttack; currentAttack starts at 0.
/// </summary>
[AI]
public class SelectedMainAttackComponent : IComponent 
{
    public EnemyMainAttack value;
    public int currentAttack; 
}

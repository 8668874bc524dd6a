using System.Collections.Generic;

/// <summary>
/// Is of the Decorator Design Patterns
/// https://refactoring.guru/design-patterns/decorator
/// </summary>
public class CombatAgentContainer : CombatAgent
{
    /// <summary>
    /// Combines multiple combat agents as one,
    /// TakeDamage is now applied to all combat agents that are part of it
    /// </summary>

    public List<CombatAgent> combatAgents = new List<CombatAgent>();

    /// <summary>
    /// Every member takes the full damage, not a share. An empty list takes none, and the base
    /// agent's own health is never touched.
    /// </summary>
    public override void TakeDamage(int damage)
    {
        foreach (CombatAgent ca in combatAgents)
        {
            ca.TakeDamage(damage);
        }
    }

    public override void Heal(int healAmount)
    {
        foreach (CombatAgent ca in combatAgents)
        {
            ca.Heal(healAmount);
        }
    }
}

/*
 * Holds the pooled CombatEvent that CreateCombatEvent attaches to a combat entity.
 */
using Entitas;

[Combat]
public class CombatEventComponent : IComponent
{
    public CombatEvent value;
}

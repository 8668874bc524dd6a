/*
 * Pairs a source game entity with a CombatProxyAgent in both contexts.
 */
using Entitas;

[Combat, Game]
public class CombatProxyAgentComponent : IComponent
{
    public GameEntity sourceEntity;
    public CombatProxyAgent value;
}

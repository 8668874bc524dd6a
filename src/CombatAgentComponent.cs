/*
 * Links an entity to its CombatAgent, indexed for lookup by agent.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat, Game]
public class CombatAgentComponent : IComponent
{
    /// <summary>
    /// As an Entitas primary index, each CombatAgent value must belong to at most one entity per
    /// context.
    /// </summary>
    [PrimaryEntityIndex]
    public CombatAgent value;
}

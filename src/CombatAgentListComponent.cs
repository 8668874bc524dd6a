/*
 * Entitas component holding a list of CombatAgent references for an entity.
 */
using System.Collections.Generic;
using Entitas;

[Combat, Game]
public class CombatAgentListComponent : IComponent
{
    public List<CombatAgent> list;
}

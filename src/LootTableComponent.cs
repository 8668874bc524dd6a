/*
 * Entitas Game-context component that attaches a LootTable to an entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
//----------------------------------------------------------------------
[Game]
public class LootTableComponent : IComponent
{
    public LootTable value;
}

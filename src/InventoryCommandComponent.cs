using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// The inventory command waiting to be handled.
/// </summary>
[Game, Unique]
public class InventoryCommandComponent : IComponent
{
    public InventoryCommand value;
}

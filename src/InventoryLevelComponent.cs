/*
 * Stores an int level per Game entity with no bounds applied.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class InventoryLevelComponent : IComponent {
  public int value;
}

/*
 * Stores an int loot drop level per Game entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class LootDropLevelComponent : IComponent {
  public int value;
}

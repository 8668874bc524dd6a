/*
 * A unique GameState level with Self events on add, and a per-entity unit level in Game.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState]
[Event(EventTarget.Self)]
[Unique]
public class LevelComponent : IComponent {
  public int value;
}

[Game]
public class UnitLevelComponent : IComponent {
  public int value;
}

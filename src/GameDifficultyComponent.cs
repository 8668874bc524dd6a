/*
 * Unique Game component holding a SaveGameDifficulty, so at most one entity carries it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class GameDifficultyComponent : IComponent {
  public SaveGameDifficulty value;
}

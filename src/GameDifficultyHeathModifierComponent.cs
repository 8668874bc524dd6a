/*
 * Unique Game component with one float, read from the single entity holding it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class GameDifficultyHeathModifierComponent : IComponent {
    public float value;
}

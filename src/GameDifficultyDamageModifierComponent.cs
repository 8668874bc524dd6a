/*
 * Unique Game component holding one float damage modifier for the whole context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class GameDifficultyDamageModifierComponent : IComponent {
    public float value;
}

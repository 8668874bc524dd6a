/*
 * Unique Game component holding one GameEntity reference, at most one per context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Unique]
[Game]
public class PlayerKilledSourceComponent : IComponent {
    public GameEntity value;
}

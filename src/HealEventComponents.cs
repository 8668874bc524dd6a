/*
 * Two Game components of the same shape, each referencing a healer entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class HealStartedEventComponent : IComponent {
    public GameEntity healer;
}

[Game]
public class HealCompletedEventComponent : IComponent {
    public GameEntity healer;
}

/*
 * Event naming the entity involved, plus a processed flag.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class ReviveEventComponent : IComponent {
    public GameEntity entity;
    public bool processed;
}

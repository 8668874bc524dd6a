/*
 * Holds a GameEntity reference, registered in both the Game and Combat contexts.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Combat]
public class ProjectileReferenceComponent : IComponent {
    public GameEntity value;
}

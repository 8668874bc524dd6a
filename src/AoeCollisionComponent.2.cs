/*
 * Data-free Game-context flag; entities carry it via isAoeCollision.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class AoeCollisionComponent : IComponent {
}

/*
 * Game-context flag with no data, exposed as GameEntity.isAttachedProjectile.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class AttachedProjectileComponent : IComponent {

}

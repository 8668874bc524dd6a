/*
 * Field-less Game-context flag toggled through GameEntity.isAttackDoHit.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class AttackDoHitComponent : IComponent {

}

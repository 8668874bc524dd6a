/*
 * Field-less Game-context flag, set and cleared through GameEntity.isAnimationDone.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class AnimationDoneComponent : IComponent {
}

/*
 * Game component holding a DestructibleEffectConfig in its config field.
 */
using Entitas;

[Game]
public class DestructibleFXComponent : IComponent {
	public DestructibleEffectConfig config;
}

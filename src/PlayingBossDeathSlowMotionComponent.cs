/*
 * Unique Game flag, set on at most one entity at once.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Unique]
public class PlayingBossDeathSlowMotionComponent : IComponent {
}

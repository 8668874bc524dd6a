/*
 * Flag that CreateDestructibleHitEvent sets alongside the source, the target and the attack info.
 */
using Entitas;

[Combat]
public class DestructibleHitEventComponent : IComponent
{
}

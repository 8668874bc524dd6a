/*
 * Data-free Entitas flag component for collision-enter in the combat context.
 */
using Entitas;

[Combat]
public class CollisionEnterComponent : IComponent
{
}

/*
 * Data-free Entitas flag component for collision-exit in the combat context.
 */
using Entitas;

[Combat]
public class CollisionExitComponent : IComponent
{
}

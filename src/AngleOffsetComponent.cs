/*
 * Game component storing one float angle offset for an entity.
 */
using Entitas;

[Game]
public class AngleOffsetComponent : IComponent
{
    public float value;
}

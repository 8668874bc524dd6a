/*
 * Game component storing a single integer count in value.
 */
using Entitas;

[Game]
public class RollCountComponent : IComponent
{
    public int value;
}

/*
 * Game component storing a single integer lane value.
 */
using Entitas;

[Game]
public class StrafeLane : IComponent
{
    public int value;
}

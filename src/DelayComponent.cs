/*
 * Combat component carrying a single float delay value.
 */
using Entitas;

[Combat]
public class DelayComponent : IComponent
{
    public float value;
}

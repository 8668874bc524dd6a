/*
 * Game component storing a delay value and the time elapsed toward it.
 */
using Entitas;

[Game]
public class DespawnDelayComponent : IComponent
{
    public float value;
    public float elapsed;
}

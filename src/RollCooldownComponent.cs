/*
 * Game component storing a single float cooldown value.
 */
using Entitas;

[Game]
public class RollCooldownComponent : IComponent
{
    public float value;
}

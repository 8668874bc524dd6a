/*
 * Game component holding a ChargeConfig value for an entity.
 */
using Entitas;

[Game]
public class ChargeConfigComponent : IComponent
{
    public ChargeConfig value;
}

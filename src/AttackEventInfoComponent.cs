/*
 * Holds the AttackEventInfo that an attack or destructible-hit event entity carries.
 */
using Entitas;

[Combat, Game]
public class AttackEventInfoComponent : IComponent
{
    public AttackEventInfo value;
}

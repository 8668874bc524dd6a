/*
 * Game component holding a Sigtrap Relay in its value field.
 */
using Entitas;
using Sigtrap.Relays;

[Game]
public class TeleportCallbackComponent : IComponent
{
    public Relay value;
}

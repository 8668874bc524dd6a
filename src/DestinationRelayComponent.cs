/*
 * Game component holding a Sigtrap Relay for reached-destination events.
 */
using Entitas;
using Sigtrap.Relays;

[Game]
public class DestinationRelayComponent : IComponent
{
    public Relay reachedDestinationEvents;
}

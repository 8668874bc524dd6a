/*
 * Unique Game component wrapping a ShipBlueprintsRefreshedEvent, whose parameterless Relay is
 * created together with the object.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Sigtrap.Relays;

public class ShipBlueprintsRefreshedEvent
{
	public Relay eventRelay = new Relay();
}

[Game, Unique]
public class ShipBlueprintsRefreshedEventComponent : IComponent
{
	public ShipBlueprintsRefreshedEvent value;
}

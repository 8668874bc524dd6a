/*
 * Unique Game component referencing a ship GameEntity in its field.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class ShipPassengerUpdatedEventComponent : IComponent
{
	public GameEntity ship;
}

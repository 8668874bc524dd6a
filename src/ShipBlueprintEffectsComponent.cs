/*
 * Unique Game component holding one ShipBlueprintEffects value per context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Sigtrap.Relays;

[Game, Unique]
public class ShipBlueprintEffectsComponent : IComponent
{
	public ShipBlueprintEffects value;
}

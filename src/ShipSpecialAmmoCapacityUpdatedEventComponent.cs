/*
 * Unique Game flag component; it carries no data, only presence.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class ShipSpecialAmmoCapacityUpdatedEventComponent : IComponent {}

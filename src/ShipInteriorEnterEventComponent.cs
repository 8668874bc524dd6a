/*
 * Unique Game flag component, held by at most one entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class ShipInteriorEnterEventComponent : IComponent {}

/*
 * Unique Game flag; at most one entity carries it at a time.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Unique]
public class PlayerShipComponent : IComponent {
}

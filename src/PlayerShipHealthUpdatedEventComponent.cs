/*
 * Unique fieldless Game component; at most one entity carries it.
 */
using Entitas.CodeGeneration.Attributes;

[Game]
[Unique]
public class PlayerShipHealthUpdatedEventComponent : Entitas.IComponent {
}

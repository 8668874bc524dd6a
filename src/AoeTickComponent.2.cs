/*
 * Empty Game-context marker component, switched on and off through isAoeTick.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class AoeTickComponent : IComponent {
}

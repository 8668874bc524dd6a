/*
 * References another Game entity as its owner; the reference may be null.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class OwnerComponent : IComponent {
    public GameEntity value;
}

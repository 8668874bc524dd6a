/*
 * Links a Game entity to a ManaBarBehaviour reference.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class ManaBarComponent : IComponent {
    public ManaBarBehaviour value;
}

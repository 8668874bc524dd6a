/*
 * Holds one float move speed per Game entity; the class is sealed.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public sealed class MoveSpeedComponent : IComponent {
    public float value;
}

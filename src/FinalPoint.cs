using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// Flag component in the Game context with no data.
/// </summary>
[Game]
public class FinalPoint : IComponent
{
}

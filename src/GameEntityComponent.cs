using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// Primary index: each game entity maps to at most one AI state.
/// </summary>
[AI]
public class GameEntityComponent : IComponent 
{
    [PrimaryEntityIndex]
    public GameEntity value;
}

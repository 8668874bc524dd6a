using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// Indexed so attack entities can be looked up by their owning AI state.
/// </summary>
[AI]
public class AIEntityComponent : IComponent 
{
    [EntityIndex]
    public AIEntity value;
}

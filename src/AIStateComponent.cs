using Entitas;

/// <summary>
/// Flag marking an entity as an AI state created by CreateAIState.
/// </summary>
[AI]
public class AIStateComponent : IComponent 
{
}

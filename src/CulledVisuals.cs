using Entitas;

/// <summary>
/// Flag component shared by the Game and AI contexts.
/// </summary>
[Game]
[AI]
public class CulledVisuals : IComponent { }

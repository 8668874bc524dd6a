using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// Unique flag; CanAttack sets it on the AI state while it runs and clears it before returning.
/// </summary>
[AI]
[Unique]
public class CurrentlyExecutingComponent : IComponent { }

using Entitas;

/// <summary>
/// While set on an AI state, CanAttack picks no attack.
/// </summary>
[AI]
public class ExecutingAttackStateComponent : IComponent { }

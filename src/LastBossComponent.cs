using Entitas;

/// <summary>
/// A flag marking the next boss.
/// </summary>
[Game]
//Use this to identify next boss before the boss is overworld-area-based (which was the original design)
public class LastBossComponent : IComponent { }

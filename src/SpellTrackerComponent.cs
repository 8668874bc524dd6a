/*
 * Game component mapping SpellLevelConfig keys to GameEntity lists; it starts null until assigned.
 */
using System.Collections.Generic;
using Entitas;

[Game]
public class SpellTrackerComponent : IComponent
{
    public Dictionary<SpellLevelConfig, List<GameEntity>> value;
}

/*
 * List of game-entity targets; AttackEventProcessor skips its null entries.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Core
{
    [Game, Combat]
    public class TargetListComponent : IComponent
    {
        public List<GameEntity> list;
    }
}

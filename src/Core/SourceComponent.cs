/*
 * Links an entity to a game entity; AoeHitResolver reads it to leave an AOE's own source out of
 * its hits.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Core
{
    [Game, Combat]
    public class SourceComponent : IComponent
    {
        public GameEntity value;
    }
}

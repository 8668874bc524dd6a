/*
 * Single game-entity target, read as the knockback target and as an attack event's explicit
 * target.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Core
{
    [Game, Combat]
    public class TargetComponent : IComponent
    {
        public GameEntity value;
    }
}

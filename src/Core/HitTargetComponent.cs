/*
 * Data-free flag component available to combat and game entities.
 */
using Entitas;

namespace Core
{
    [Combat, Game]
    public class HitTargetComponent : IComponent { }
}

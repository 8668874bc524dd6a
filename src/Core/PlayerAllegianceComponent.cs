/*
 * Data-free flag component available to game and combat entities.
 */
using Entitas;

namespace Core
{
    [Game, Combat]
    public class PlayerAllegianceComponent : IComponent { }
}

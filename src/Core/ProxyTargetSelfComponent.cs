/*
 * Flag that lets an AOE include the entity in its own source component among its hits.
 */
using Entitas;

namespace Core
{
    [Game, Combat]
    public class ProxyTargetSelfComponent : IComponent { }
}

/*
 * Flag that adds the owner's opposing-side layers to an AOE's hit mask in AoeHitResolver.
 */
using Entitas;

namespace Core
{
    [Game, Combat]
    public class ProxyTargetEnemiesComponent : IComponent { }
}

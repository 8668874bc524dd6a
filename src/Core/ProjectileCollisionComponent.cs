/*
 * Data-free flag component, generated for combat entities only.
 */
using Entitas;

namespace Core
{
    [Combat]
    public class ProjectileCollisionComponent : IComponent { }
}

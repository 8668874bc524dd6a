using Entitas;

namespace Core
{
    /// <summary>
    /// Entitas system group. Performs behaviour for projectiles and aoe
    /// </summary>
    public class CollisionSystems : Feature
    {
        public CollisionSystems(Contexts contexts)
        {
            Add(new ProjectileLifetimeHandler(contexts));
            Add(new ProjectileTickHandler(contexts));
            Add(new ChargerAttackHandler(contexts));
        }
    }
}

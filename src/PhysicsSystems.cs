/*
 * Runs the three projectile systems as one feature, in the order added.
 */
using Entitas;
		
public class PhysicsSystems : Feature
{	
    public PhysicsSystems(Contexts contexts)
    {
        Add(new ProjectileMovementHandler(contexts));
        Add(new ProjectileCollisionHandler(contexts));
        Add(new ProjectileCollisionDestroyer(contexts));
    }
}

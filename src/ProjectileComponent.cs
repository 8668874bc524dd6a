using Entitas;

/// <summary>
/// A flag marking projectiles.
/// </summary>
[Game]
//This is merely a flag for marking projectiles... "isBullet" is the original name but projectile has a cool ring to it
public class ProjectileComponent : IComponent { 
}

/*
 * Abstract ScriptableObject base for projectile hit behaviours, called once on spawn.
 */
using UnityEngine;

[System.Serializable]
public abstract class ProjectileHitBase : ScriptableObject
{
    public abstract void OnSpawn(GameEntity source, GameEntity projectileEntity);
}

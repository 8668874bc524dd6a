/*
 * Projectile hit behaviour that explodes after contact. On spawn it runs the enter phase's on-cast
 * effects; touching a non-invincible target ends the projectile's lifetime, and on destruction
 * after such a hit it raises an area attack event from the enter phase.
 */
using UnityEngine;

public class ProjectileHitExplosive : ProjectileHitBase, IProjectileEnter, IProjectileDestroy
{
    public override void OnSpawn(GameEntity source, GameEntity projectileEntity)
    {
        // The enter info is fetched only to run its on-cast effects with the projectile as proxy,
        // then returned to the pool.
        var attackInfo = projectileEntity.projectileInfo.value.onEnterInfo.GetAttackEventInfo();
        attackInfo.source = source;
        attackInfo.proxy = projectileEntity;

        attackInfo.effects.ProcessOnCastEffects(attackInfo);

        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(attackInfo);
    }

    public void TriggerEnter(GameEntity source, GameEntity target, GameEntity projectileEntity)
    {
        if (target.IsInvincible())
        {
            return;
        }

        // Setting elapsed to the full lifetime ends the projectile, and isHitTarget records that
        // the end came from a hit.
        projectileEntity.lifetime.elapsed = projectileEntity.lifetime.value;
        projectileEntity.isHitTarget = true;
    }

    public void OnProjectileDestroy(GameEntity source, GameEntity projectileEntity)
    {
        // A projectile that times out without a hit leaves isHitTarget false and makes no
        // explosion.
        if (!projectileEntity.isHitTarget) 
        {
            return;
        }

        var context = Contexts.sharedInstance.combat;
        var projectileInfo = projectileEntity.projectileInfo.value;

        var attackInfo = projectileInfo.onEnterInfo.GetAttackEventInfo();
        attackInfo.Init(source);
        attackInfo.source = source;
        attackInfo.proxy = projectileEntity;
        // The attack uses the explosion hitbox and a layer mask derived from the source, instead
        // of a single target.
        attackInfo.hitbox = projectileInfo.explosionHitbox;
        attackInfo.attackLayerMask = Constants.LayerMask.GetAttackableTargets(source);

        context.CreateAttackEvent(attackInfo);
    }
}

/*
 * Projectile hit behaviour that runs the enter phase's on-cast effects on spawn and, on contact,
 * attacks that one target and ends itself.
 */
using UnityEngine;

public class ProjectileHitRegular : ProjectileHitBase, IProjectileEnter
{
    public override void OnSpawn(GameEntity source, GameEntity projectileEntity)
    {
        var attackInfo = projectileEntity.projectileInfo.value.onEnterInfo.GetAttackEventInfo();
        attackInfo.source = source;
        attackInfo.proxy = projectileEntity;

        attackInfo.effects.ProcessOnCastEffects(attackInfo);

        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(attackInfo);
    }

    public void TriggerEnter(GameEntity source, GameEntity target, GameEntity projectileEntity)
    {
        // Invincible targets are passed through with no attack and no end to the projectile.
        if (target.IsInvincible())
        {
            return;
        }

        var attackInfo = projectileEntity.projectileInfo.value.onEnterInfo.GetAttackEventInfo();
        attackInfo.source = source;
        attackInfo.proxy = projectileEntity;

        // Maxing elapsed ends the projectile's lifetime; the attack event created next still
        // carries it as proxy and projectile reference.
        projectileEntity.lifetime.elapsed = projectileEntity.lifetime.value;
        projectileEntity.isHitTarget = true;

        Contexts.sharedInstance.combat.CreateAttackEventWithTarget(attackInfo, target).ReplaceProjectileReference(projectileEntity);
    }
}

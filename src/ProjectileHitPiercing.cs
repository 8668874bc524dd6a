/*
 * Projectile hit behaviour that runs the enter phase's on-cast effects on spawn, then raises an
 * enter-phase attack event against each target it touches, with the projectile as proxy and
 * reference.
 */
using UnityEngine;

public class ProjectileHitPiercing : ProjectileHitBase, IProjectileEnter
{
    public override void OnSpawn(GameEntity source, GameEntity projectileEntity)
    {
        var attackInfo = projectileEntity.projectileInfo.value.onEnterInfo.GetAttackEventInfo();
        attackInfo.source = source;
        attackInfo.proxy = projectileEntity;

        attackInfo.effects.ProcessOnCastEffects(attackInfo);

        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(attackInfo);
    }

    /// <summary>
    /// Neither invincibility nor lifetime is checked here, so the projectile keeps flying after
    /// every hit.
    /// </summary>
    public void TriggerEnter(GameEntity source, GameEntity target, GameEntity projectileEntity)
    {
        var attackInfo = projectileEntity.projectileInfo.value.onEnterInfo.GetAttackEventInfo();
        attackInfo.source = source;
        attackInfo.proxy = projectileEntity;

        Contexts.sharedInstance.combat.CreateAttackEventWithTarget(attackInfo, target).ReplaceProjectileReference(projectileEntity);
    }
}

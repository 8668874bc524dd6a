/// <summary>
/// Projectile hit behaviour built on the tick phase: on spawn it runs that phase's on-cast effects
/// and returns the pooled info, and on each tick it raises an attack event against the target with
/// the projectile as proxy and reference, without ending the projectile.
/// </summary>
public class ProjectileHitTicking : ProjectileHitBase, IProjectileTick
{
    public override void OnSpawn(GameEntity source, GameEntity projectileEntity)
    {
        var attackInfo = projectileEntity.projectileInfo.value.onTickInfo.GetAttackEventInfo();
        attackInfo.source = source;
        attackInfo.proxy = projectileEntity;

        attackInfo.effects.ProcessOnCastEffects(attackInfo);

        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(attackInfo);
    }

    public void TriggerTick(GameEntity source, GameEntity target, GameEntity projectileEntity)
    {
        var attackInfo = projectileEntity.projectileInfo.value.onTickInfo.GetAttackEventInfo();
        attackInfo.source = source;
        attackInfo.proxy = projectileEntity;

        Contexts.sharedInstance.combat.CreateAttackEventWithTarget(attackInfo, target).ReplaceProjectileReference(projectileEntity);
    }
}

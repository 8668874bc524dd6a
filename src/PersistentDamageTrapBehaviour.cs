/*
 * A trap that deals damage over time through one long-lived projectile used as a damage area. It
 * clones its damage model and rewrites the first projectile config with the trap's tick time,
 * effects, element and flags. The first activation spawns the projectile, gives it the trap's
 * collider and attaches it to the trap. Later activations and deactivations only toggle its
 * inactive flag. Shutdown destroys the projectile.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas.Unity;
using Gardaro.Core;
using UnityEngine;

public class PersistentDamageTrapBehaviour : BaseTrapBehaviour
{
    [Header("[ Contact Trap Specifics ]")]
    public ElementalType elementalType;
    public CombatEventFlags eventFlags;
    public float tickTime;
    public List<EffectConfigBase> effects;
    public GameObject vfxOnHitTarget;
    
    protected GameObject spawnedProjectileDummy;
    
    public override void Shutdown()
    {
        base.Shutdown();
        if (spawnedProjectileDummy)
        {
            UnityEntitasHelper.MarkEntityDestroy(spawnedProjectileDummy);
            spawnedProjectileDummy = null;
        }
    }
    
    protected override void CloneDMGModelSpecs()
    {
        // Works on a copy, so the template asset is not modified.
        damageModel = Instantiate(damageModelTemplate);
        var firingPattern = damageModel as ProjectileFirer;
        var config = firingPattern.projectiles.FirstOrDefault();
        if (config != null)
        {
            var projInfo = config.projectileInfo;
            projInfo.tickTime = tickTime;
            // Clear then AddRange replaces the template's tick effects instead of adding to them.
            projInfo.onTickInfo.effects.Clear();
            projInfo.onTickInfo.effects.AddRange(effects);
            projInfo.onTickInfo.elementalType = elementalType;
            // The trap-damage flag is always added, whatever flags are configured.
            projInfo.onTickInfo.eventFlags = eventFlags | CombatEventFlags.IS_TRAP_DAMAGE;
            config.vfxOnHitTarget = vfxOnHitTarget;
        }
    }
    
    protected override void ActivateDMG()
    {
        base.ActivateDMG();
        // Once spawned, the dummy is reused: it only needs to be reactivated and given the current
        // cull state.
        if (spawnedProjectileDummy != null)
        {
            var dummyEntity = spawnedProjectileDummy.GetSpecificEntity<GameEntity>();
            if (dummyEntity != null)
            {
                dummyEntity.isInactive = false;
                dummyEntity.isInActiveTrap = cullStateCache;

                return;
            }
        }
        
        // The pooled event is only needed for the Spawn call and goes back to the pool right away.
        var evt = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<AttackEventInfo>();
        evt.Init(DMGEntity);
        // Only the first spawned object is kept as the damage area.
        var trapProxyFirstObj = damageModel.Spawn(DMGSocket.position, evt).FirstOrDefault();
        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(evt);

        spawnedProjectileDummy = trapProxyFirstObj;
        // The trap's own child collider replaces the projectile's collider, so the damage area
        // matches the trap's shape.
        var getnewProjectileCollider = spawnedProjectileDummy.ReplaceCollider(GetComponentInChildren<Collider>());
        
        spawnedProjectileDummy.GetComponent<ProjectileBehaviour>().coll = getnewProjectileCollider;
        // Absolute values keep a mirrored trap (negative scale) from giving the dummy a negative
        // scale.
        spawnedProjectileDummy.transform.localScale = new Vector3(
            Mathf.Abs(transform.localScale.x), 
            Mathf.Abs(transform.localScale.y), 
            Mathf.Abs(transform.localScale.z));
        
        var areaEntityDummyEntity = spawnedProjectileDummy.GetSpecificEntity<GameEntity>();
        // Attaching with a zero offset makes the dummy follow the trap.
        areaEntityDummyEntity.AddPositionAttach(transform, new Vector3(0f, 0f, 0f));
        
        // Without lifetime and movement, the dummy stays in place until Shutdown destroys it.
        areaEntityDummyEntity.RemoveLifetime();
        areaEntityDummyEntity.RemoveProjectileMovement();
        
        areaEntityDummyEntity.ReplaceCollider(getnewProjectileCollider);
        areaEntityDummyEntity.isEnemyOwnedProxy = true;
        
        areaEntityDummyEntity.isInActiveTrap = cullStateCache;
    }
    
    protected override void DeactivateDMG()
    {
        // Only marks the dummy inactive so ActivateDMG can reuse it.
        base.DeactivateDMG();
        if (spawnedProjectileDummy != null)
        {
            var dummyEntity = spawnedProjectileDummy.GetSpecificEntity<GameEntity>();
            if (dummyEntity != null)
            {
                dummyEntity.isInactive = true;
            }
        }
    }

    /// <summary>
    /// Returns null if no dummy has been spawned yet, or if it was cleared by Shutdown.
    /// </summary>
    public GameEntity GetSpawnedProjectileDummyEntity()
    {
        if(spawnedProjectileDummy != null)
        {
            return spawnedProjectileDummy.GetSpecificEntity<GameEntity>();
        }
        return null;
    }
}

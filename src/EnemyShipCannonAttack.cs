/*
 * Fires an enemy ship's cannon in two stages. FireWithTell spawns a warning effect at the ship's
 * firing point, and when that effect finishes playing it calls FireCannon, returns the attack info
 * to its pool and resets the AI attack cooldown. FireCannon spawns the projectile through
 * projectileFirer and adds the animator trigger, muzzle particles, camera shake and sound. While
 * the tell plays, a listener on the ship's death relay can cut its animation short; that listener
 * is removed before the tell is despawned.
 */
using ProjectStar;
using DG.Tweening;
using UnityEngine;
using System;
using Sigtrap.Relays;

[Serializable]
public class EnemyShipCannonAttack
{
    public SpawningEffectConfigBase projectileFirer;

    [Header("Effects on cast")]
    public GameObject cannonFireParticles = default;

    public CameraShakeConfig cameraShakeEffect = default;
    public GameObject ShipFireTell;

    /// <summary>
    /// Copies the four matching fields from an EnemyShipCannonAttackConfig, with its spellFirer
    /// becoming projectileFirer.
    /// </summary>
    private void LegacyConfig(EnemyShipCannonAttackConfig legacyConfig)
    {
        projectileFirer = legacyConfig.spellFirer;
        cannonFireParticles = legacyConfig.cannonFireParticles;
        cameraShakeEffect = legacyConfig.cameraShakeEffect;
        ShipFireTell = legacyConfig.ShipFireTell;
    }
    
    public void FireWithTell(GameEntity entity, AttackEventInfo attackEventInfo)
    {
        GameObject tellFx = Gardaro.SingletonMonoBehaviour<ProjectStar.GameObjectManager>.Instance.Spawn(ShipFireTell.name, true);
        VFXBehaviour tellVfxBehaviour = tellFx.GetComponent<VFXBehaviour>();
        // With followParent the tell is parented to the firing point at zero local offset and
        // moves with the ship; otherwise it is only placed at that point's current world position.
        if (tellVfxBehaviour.data.followParent) {
            tellFx.transform.SetParent(entity.firingPoint.value.main);
            tellFx.transform.localPosition = Vector3.zero;
        } else {
            tellFx.transform.position = entity.firingPoint.value.main.position;
        }

        // Setting normalizedTime to 1 jumps the current clip to its end, so a ship that dies
        // mid-tell does not keep showing the warning.
        void ClearTell()
        {
            tellVfxBehaviour.animation[tellVfxBehaviour.animation.clip.name].normalizedTime = 1f;
        }
        // AddOnce means the listener runs at most one time.
        entity.combatAgent.value.combatRelays.onDeathEvent.AddOnce(ClearTell);
        tellVfxBehaviour.Play(() => {
            // FireCannon must run before the info goes back to the pool, because the projectile
            // spawn reads it; after the next line attackEventInfo must not be used here.
            FireCannon(entity, attackEventInfo);
            AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(attackEventInfo);
            AIEntity aiEntity = Contexts.sharedInstance.aI.GetEntityWithGameEntity(entity);
            if (aiEntity != null)
            {
                EnemyMainAttack attack = aiEntity.selectedMainAttack.value;
                // The cooldown goes on the AI state entity for the selected attack, and this also
                // happens when FireCannon returned early for a killed ship.
                AIEntity state = Contexts.sharedInstance.aI.GetAttackState(entity, attack);
                state.ReplaceCooldown(attack.cooldown);
                entity.isAttacking = false;
            } else {
                Debug.Log("Should have triggered error: speed up enemy ship attack");
            }
            // Unhooked before the despawn so a later death does not touch a tell that is already
            // back with the manager.
            entity.combatAgent.value.combatRelays.onDeathEvent.RemoveOnce(ClearTell);
            Gardaro.SingletonMonoBehaviour<ProjectStar.GameObjectManager>.Instance.DespawnNonEntity(tellFx);
        });
    }

    public void FireCannon(GameEntity entity, AttackEventInfo attackEventInfo)
    {
        // A ship killed during the tell fires nothing, but the tell callback still pools the info
        // and resets the cooldown.
        if (entity.isKilled) return;

        Vector3 firingPoint = CombatHelper.GetFiringPoint(entity);
        projectileFirer.Spawn(firingPoint, attackEventInfo);

        if (entity.hasAnimator)
        {
            entity.animator.value.SetTrigger(AnimatorHash.IsAttacking);
        }
        if (cannonFireParticles != null)
        {
            GameObject fireParticles = ParticleFactory.SpawnParticles(cannonFireParticles.name, entity.firingPoint.value.main.position);
            // Only the cannon's yaw is kept: euler angles (30, 90, 10) become (0, 90, 0), so the
            // particles follow the aim direction without the cannon's tilt.
            Vector3 inverseIsometricRotation = entity.shipCannon.value.transform.eulerAngles;
            inverseIsometricRotation.x = inverseIsometricRotation.z = 0;
            fireParticles.transform.eulerAngles = inverseIsometricRotation;
        }
        if (cameraShakeEffect != null)
        {
            cameraShakeEffect.ShakeCamera();
        }

        Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.shipEnemiesCannonFire, entity.firingPoint.value.main.position);
    }
}

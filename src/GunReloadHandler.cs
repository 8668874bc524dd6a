using Entitas;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives reloads from ammo updates. Empty ammo starts a clip reload, partial ammo reloads one
/// bullet at a time, and full ammo resets the timer.
/// </summary>
public class GunReloadHandler : ReactiveSystem<GameEntity>
{
    public GunReloadHandler(Contexts contexts) : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity entity in entities)
        {
            float hesitationDuration = entity.gunReload.startDelayDuration;

            // From ammoChanged
            UpdatedGunAmmoComponent ammoChanged = entity.updatedGunAmmo;
            ValueGauge ammoGauge = entity.gunAmmo.value;
            // Empty is checked before not full, so 0 ammo never starts a bullet reload.
            bool hasNoAmmo = ammoChanged.newValue == 0;
            bool isAmmoNotFull = ammoGauge.currValue < ammoGauge.maxValue;
            bool newAmmoIsLower = entity.updatedGunAmmo.prevValue > entity.updatedGunAmmo.newValue;
            bool wasNotReloading = entity.hasGunReloadTimer && entity.gunReloadTimer.reloadStatus == GunReloadStatus.none;
            if (hasNoAmmo)
            {
                // Start clip reload
                if (entity.hasGunReloadTimer && entity.gunReloadTimer.reloadStatus != GunReloadStatus.reloadingClip)
                {
                    // Are we instantly reloading when out of ammo?
                    if (entity.hasAdvancedStatModifiers && entity.advancedStatModifiers.value.GetModifier(AdvancedStatType.INSTANT_RELOAD_WHEN_OUT_OF_AMMO) > 0)
                    {
                        ForceReload(entity);
                        // This moves on to the next entity. It skips the use delay below for this entity.
                        continue;
                    }

                    GunReloadTimerUpdate.ResetGunReloadTimer(entity);
                    float clipReloadDuration = entity.gunReload.clipReloadDuration;
                    GunReloadTimerUpdate.StartGunReloadTimer(
                        entity, 
                        hesitationDuration, 
                        clipReloadDuration,
                        () => OnGunClipReloaded(entity), 
                        GunReloadStatus.reloadingClip);
                }
                // This moves on to the next entity. It skips the use delay below for this entity.
                continue;
            }
            else if (isAmmoNotFull)
            {
                // Start bullet reload
                if (entity.hasGunReloadTimer && entity.gunReloadTimer.reloadStatus == GunReloadStatus.none)
                {
                    float bulletReloadDuration = entity.gunReload.bulletReloadDuration;
                    // The timer resets after the callback, so a bullet reload must be restarted by
                    // the next ammo update. ReplenishBullet causes that update only if it raises
                    // one.
                    GunReloadTimerUpdate.StartGunReloadTimer(
                        entity,
                        0,
                        bulletReloadDuration,
                        () => { 
                            ReplenishBullet(entity); 
                            // When this bullet fills the clip, the UI clip reload animation runs.
                            // That animation then sets ammo to max again.
                            if (entity.gunAmmo.value.currValue >= entity.gunAmmo.value.maxValue)
                            {
                                OnGunClipReloaded(entity);
                            }
                        },
                        GunReloadStatus.reloadingBullet);
                }
            }
            else
            {
                // Clip is full (somehow, maybe max clip has changed)
                GunReloadTimerUpdate.ResetGunReloadTimer(entity);
            }

            // Used Ammo - add a delay to reloading
            if (newAmmoIsLower && entity.hasGunReloadTimer && wasNotReloading)
            {
                // Sets a pause that the timer counts down before elapsed time starts growing.
                entity.gunReloadTimer.pauseDuration = AddressableSingletonScriptableObject<GameConfig>.Instance.gunAmmoConfig.reloadDelay;
            }
        }
    }

    private void ReplenishBullet(GameEntity entity)
    {
        entity.gunAmmo.value.currValue++;
    }

    private void OnGunClipReloaded(GameEntity entity)
    {
        GUIEntity gunAmmoUIEntity = Contexts.sharedInstance.gUI.GetEntityWithGunAmmoUI(entity);
        // The timer reset happens after this callback returns, so reloadStatus is still set here
        // and none by the time the UI animation completes, unless another reload started meanwhile.
        if (gunAmmoUIEntity != null && entity.gunReloadTimer.reloadStatus != GunReloadStatus.none)
        {
            // UI Line up the bullets

            // On animation of lining up and locking the clip complete - replenish ammo
            gunAmmoUIEntity.gunAmmoUI.value.OnGunClipReloadComplete(() =>
            {
                if (entity.gunReloadTimer.reloadStatus == GunReloadStatus.none)
                {
                    ReplenishClip(entity);
                }
            });
        }
    }

    /// <summary>
    /// Clears any reload in progress and fills the clip at once.
    /// </summary>
    public static void ForceReload(GameEntity entity)
    {
        GunReloadTimerUpdate.ResetGunReloadTimer(entity);
        ReplenishClip(entity);
    }

    private static void ReplenishClip(GameEntity entity)
    {
        if (entity.hasGunAmmo)
        {
            entity.gunAmmo.value.currValue = entity.gunAmmo.value.maxValue;
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        if (!entity.hasGunReload)
        {
            return false;
        }
        return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.UpdatedGunAmmo, GameMatcher.GunReload));
    }
}

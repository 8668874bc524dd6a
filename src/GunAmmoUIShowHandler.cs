/*
 * Decides how each owner's ammo counter is shown when a weapon is swapped, ammo changes, water
 * state changes or a ship's passengers change. Filter and Execute both resolve the owner through
 * GetGunOwner, because the triggering entity may be an event that points at an owner or a ship.
 * Filter rejects anything outside world input state. Apart from gun swaps and single-passenger
 * ship updates, it also rejects owners whose ammo is full. Execute sends non-ship owners to the
 * player display rules and ships to the ship UI refresh.
 */
using System.Collections.Generic;
using ProjectStar.Data;
using Entitas;
using UnityEngine;

public class GunAmmoUIShowHandler : ReactiveSystem<GameEntity>
{
    public GunAmmoUIShowHandler(Contexts contexts) : base(contexts.game) { }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            GameEntity gunOwner = GetGunOwner(entity);
            bool isAtMaxAmmo = gunOwner.gunAmmo.value.currValue == gunOwner.gunAmmo.value.maxValue;

            if (!gunOwner.isShip)
            {
                ProcessPlayerGunAmmoShowLogic(gunOwner, entity, isAtMaxAmmo);
            }
            else
            {
                ProcessShipGunAmmoShowLogic(gunOwner, entity, isAtMaxAmmo);
            }
        }
    }

    private void ProcessPlayerGunAmmoShowLogic(GameEntity gunOwner, GameEntity entity, bool isAtMaxAmmo)
    {
        gunOwner.equippedItems.value.GetActiveWeapon(out Equipment activeWeapon);
        gunOwner.equippedItems.value.GetEquipment(EquipmentPartType.WEAPON_RANGED, out Equipment gunEquipment);

        // Display needs a gun in the ranged slot even if something else is in hand, so an owner
        // with no gun equipped gets no change at all.
        bool hasGun = gunEquipment != null && gunEquipment.itemData.weaponType == WeaponType.GUNS;

        bool isActiveWeaponGun = activeWeapon != null && activeWeapon.itemData.weaponType == WeaponType.GUNS;

        if (!hasGun) return;

        float fadeDuration = AddressableSingletonScriptableObject<GameConfig>.Instance.gunAmmoConfig.ammoUIFadeDuration;
        // A weapon-change event switches every branch below to the swap fade duration.
        if (entity.hasActiveWeaponChangedEvent)
        {
            fadeDuration = AddressableSingletonScriptableObject<GameConfig>.Instance.gunAmmoConfig.ammoUISwapGunFadeDuration;
        }

        // The first matching branch wins. Water forces the faded look even for a fresh swap. A
        // swap to a gun at full ammo flashes and then fades. A gun in hand shows fully. A non-gun
        // in hand with missing ammo shows faded. A non-gun at full ammo leaves the display as it
        // was.
        if (gunOwner.isinWater)
        {
            ShowGunAmmoUIAsFaded(gunOwner, fadeDuration);
        }
        else if (IsActiveWeaponSwappedToGun(entity) && isAtMaxAmmo)
        {
            ShowGunAmmoUIThenFade(gunOwner, fadeDuration);
        }
        else if (isActiveWeaponGun)
        {
            ShowGunAmmoUI(gunOwner, fadeDuration);
        }
        else if (!isAtMaxAmmo)
        {
            ShowGunAmmoUIAsFaded(gunOwner, fadeDuration);
        }
    }
    
    private void ProcessShipGunAmmoShowLogic(GameEntity gunOwner, GameEntity entity, bool isAtMaxAmmo)
    {
        // The passenger event entity is consumed so it is handled once, and the ship UI is
        // refreshed whether or not that event was present.
        if (entity.hasShipPassengerUpdatedEvent)
        {
            entity.isDestroyed = true;
        }
        GameplayHelper.ShowAllPlayerShipUI();
    }



    private void ShowGunAmmoUIThenFade(GameEntity gunOwner, float fadeDuration)
    {
        var gunAmmoUIEntities = Contexts.sharedInstance.gUI.GetEntitiesWithGameEntityId(gunOwner.id.value);
        foreach (var gunAmmoUIEntity in gunAmmoUIEntities)
        {
            if (gunAmmoUIEntity.hasGunAmmoUI)
            {
                // Player ships use the ship brief-show time and other owners use the gun-swap
                // brief time, while the fade duration is passed through unchanged.
                float showTime = gunOwner.isPlayerShip
                    ? AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.shipUIShowBriefDuration
                    : AddressableSingletonScriptableObject<GameConfig>.Instance.gunAmmoConfig.weaponSwapGunBriefShowDuration;
                
                gunAmmoUIEntity.gunAmmoUI.value.ShowThenFade(showTime, fadeDuration);
            }
        }
    }
    
    private void ShowGunAmmoUI(GameEntity gunOwner, float fadeDuration)
    {
        var gunAmmoUIEntities = Contexts.sharedInstance.gUI.GetEntitiesWithGameEntityId(gunOwner.id.value);
        foreach (var gunAmmoUIEntity in gunAmmoUIEntities)
        {
            if (gunAmmoUIEntity.hasGunAmmoUI)
            {
                gunAmmoUIEntity.gunAmmoUI.value.Show(fadeDuration);
            }
        }
    }

    private void ShowGunAmmoUIAsFaded(GameEntity gunOwner, float fadeDuration)
    {
        var gunAmmoUIEntities = Contexts.sharedInstance.gUI.GetEntitiesWithGameEntityId(gunOwner.id.value);
        foreach (var gunAmmoUIEntity in gunAmmoUIEntities)
        {
            if (gunAmmoUIEntity.hasGunAmmoUI)
            {
                gunAmmoUIEntity.gunAmmoUI.value.ShowAsFaded(fadeDuration);
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        if (Contexts.sharedInstance.input.GetCurrentInputState() != InputState.World)
            return false;

        GameEntity gunOwner = GetGunOwner(entity);
        if (gunOwner == null || !gunOwner.hasGunAmmo) return false;
        // A passenger change is ignored when the player ship is empty and not at warning health.
        if (entity.hasShipPassengerUpdatedEvent && !GameplayHelper.IsPlayerShipAtWarningHealthLevel())
        {
            if (GameplayHelper.IsPlayerShipEmpty())
                return false;
        }
        
        bool isAtMaxAmmo = gunOwner.gunAmmo.value.currValue == gunOwner.gunAmmo.value.maxValue;

        if (IsActiveWeaponSwappedToGun(entity))
        {
            return true;
        }
        
        if (entity.hasShipPassengerUpdatedEvent && gunOwner.isShip && gunOwner.playerReference.players.Count == 1)
        {
            return true;
        }
        
        // Otherwise only missing ammo passes: ammo of 6/6 returns false, 5/6 returns true.
        return !isAtMaxAmmo;
    }

    private bool IsActiveWeaponSwappedToGun(GameEntity entity)
    {
        GameEntity gunOwner = GetGunOwner(entity);
        if (!gunOwner.hasEquippedItems)
        {
            return false;
        }
        
        gunOwner.equippedItems.value.GetActiveWeapon(out Equipment activeWeapon);

        if (activeWeapon == null)
        {
            return false;
        }
        
        bool isActiveWeaponGun = activeWeapon.itemData.weaponType == WeaponType.GUNS;
        // Owners with no equipped items or no active weapon give false before the event is even
        // checked.
        return entity.hasActiveWeaponChangedEvent && isActiveWeaponGun;
    }

    private GameEntity GetGunOwner(GameEntity entity)
    {
        // Weapon-change events resolve to their owner and passenger events to their ship, and any
        // other trigger is the owner itself. If both events are present, the weapon-change owner
        // wins.
        if (entity.hasActiveWeaponChangedEvent)
        {
            return entity.activeWeaponChangedEvent.owner;
        }
        if (entity.hasShipPassengerUpdatedEvent)
        {
            return entity.shipPassengerUpdatedEvent.ship;
        }
        return entity;
    }

    /// <summary>
    /// The removal side of the AddedOrRemoved matchers and of InShip also triggers, so leaving
    /// water or a ship re-evaluates the display.
    /// </summary>
    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
        context.CreateCollector(
            GameMatcher.ActiveWeaponChangedEvent.AddedOrRemoved(),
            GameMatcher.UpdatedGunAmmo.AddedOrRemoved(),
            GameMatcher.inWater.AddedOrRemoved(),
            GameMatcher.InShip.Removed(),
            GameMatcher.ShipPassengerUpdatedEvent.Added(),
            GameMatcher.NotEnoughGunAmmoEvent.Added());
}

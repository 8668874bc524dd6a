/*
 * Hides the gun ammo UI, or all player ship UI, when the ammo display should go away. The
 * collector reacts to updated gun ammo, active weapon changes, entering a ship and ship passenger
 * updates. GetGunOwner maps each triggering entity to the entity whose UI is affected, and Filter
 * decides whether to hide. Execute then picks a fade duration and start delay and hides the UI.
 * Weapon-change and passenger-update event entities are flagged destroyed here, and Cleanup
 * destroys any weapon-change events left over.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class GunAmmoUIHideHandler : ReactiveSystem<GameEntity>, ICleanupSystem {
    /// <summary>
    /// Delay before hiding when ammo went up, as after a reload, so the refilled count stays
    /// visible for half a second.
    /// </summary>
    private const float clipFullReloadedShowAmmoUIDelay = 0.5f;

    public GunAmmoUIHideHandler( Contexts contexts ) : base(contexts.game ) {
    }

    protected override void Execute( List<GameEntity> entities ) {
        foreach ( var e in entities ) {
            // Flagging the event destroyed only marks it; its components are still read below.
            if ( e.hasActiveWeaponChangedEvent ) {
                e.isDestroyed = true;
            }
            var startDelay = 0f;
            var fadeDuration = AddressableSingletonScriptableObject<GameConfig>.Instance.gunAmmoConfig.ammoUIFadeDuration;
            // Weapon swaps and entering a ship use the swap fade duration instead of the regular
            // one.
            if (e.hasActiveWeaponChangedEvent || e.isInShip ) {
                fadeDuration = AddressableSingletonScriptableObject<GameConfig>.Instance.gunAmmoConfig.ammoUISwapGunFadeDuration;
            }
            // Example: a reload from prevValue 3 to newValue 12 starts the fade after 0.5 seconds,
            // while a drop from 12 to 11 hides with no delay.
            if ( !e.isInShip && e.hasUpdatedGunAmmo && e.updatedGunAmmo.prevValue < e.updatedGunAmmo.newValue ) {
                startDelay = clipFullReloadedShowAmmoUIDelay;
            }
            // A player ship owner hides all player ship UI, and the fade values computed above are
            // not used.
            if(GetGunOwner(e).isPlayerShip) {
                GameplayHelper.HideAllPlayerShipUI();
            }else {
                HideGunAmmoUI(GetGunOwner(e), fadeDuration, startDelay);
            }
            
            if ( e.hasShipPassengerUpdatedEvent ) {
                e.isDestroyed = true;
            }
        }
    }
    private void HideGunAmmoUI(GameEntity gunOwner, float fadeDuration, float startDelay = 0) {
        foreach ( var guiEntity in Contexts.sharedInstance.gUI.GetEntitiesWithGameEntityId(gunOwner.id.value) ) {
            if ( guiEntity.hasGunAmmoUI ) {
                guiEntity.gunAmmoUI.value.Hide(fadeDuration, startDelay);
            }
        }
    }
    /// <summary>
    /// Returns the owner stored in a weapon-change event, the ship stored in a passenger-update
    /// event, or the entity itself. Filter checks the result for null.
    /// </summary>
    GameEntity GetGunOwner(GameEntity entity) {
        if ( entity.hasActiveWeaponChangedEvent ) {
            return entity.activeWeaponChangedEvent.owner;
        } else if ( entity.hasShipPassengerUpdatedEvent ) {
            return entity.shipPassengerUpdatedEvent.ship;
        }
        return entity;
    }

    /// <summary>
    /// An entity in a ship passes immediately. Otherwise hiding needs a gun owner with gun ammo. It
    /// is refused when the owner has equipped items but no active weapon, or when a weapon change
    /// lands on a gun. A passenger update on a ship hides only once no players remain, and a player
    /// ship in combat keeps its UI. Everything else hides only at full ammo, so 12 of 12 hides and
    /// 11 of 12 does not.
    /// </summary>
    protected override bool Filter( GameEntity entity ) {
        if ( entity.isInShip ) {
            return true;
        }

        GameEntity gunOwner = GetGunOwner(entity);

        if ( gunOwner == null || !gunOwner.hasGunAmmo) {
            return false;
        }

        bool gunAmmoIsFullAmmo = gunOwner.gunAmmo.value.currValue == gunOwner.gunAmmo.value.maxValue;

        if ( gunOwner.hasEquippedItems ) {
            gunOwner.equippedItems.value.GetActiveWeapon(out var activeWeapon);
            if ( activeWeapon == null ) {
                return false;
            } else {
                bool activeWeaponIsGun = activeWeapon.itemData.weaponType == WeaponType.GUNS;
                // The single & evaluates both operands; with two plain bools the result matches
                // &&.
                if ( entity.hasActiveWeaponChangedEvent & activeWeaponIsGun ) {
                    return false;
                }
            }
        }

        if (entity.hasShipPassengerUpdatedEvent && gunOwner.isShip) {
            return gunOwner.playerReference.players.Count == 0;
        } 

        if (gunOwner.isPlayerShip && GameplayHelper.IsPlayerShipInCombat() ) {
            return false;
        }

        return gunAmmoIsFullAmmo;
    }

    protected override ICollector<GameEntity> GetTrigger( IContext<GameEntity> context ) {
        return context.CreateCollector(
            GameMatcher.UpdatedGunAmmo.Added(),
            GameMatcher.ActiveWeaponChangedEvent.Added(),
            GameMatcher.InShip.Added(),
            GameMatcher.ShipPassengerUpdatedEvent.Added()
            );
    }

    /// <summary>
    /// Weapon-change events that Filter rejects never reach Execute, so this sweep flags them
    /// destroyed at cleanup.
    /// </summary>
    public void Cleanup() {
        foreach ( var entity in Contexts.sharedInstance.game.GetGroup(GameMatcher.ActiveWeaponChangedEvent) ) {
            entity.isDestroyed = true;
        }
    }
}

/*
 * Applies equipment changes to a player entity. Each equip or unequip first updates the slot state
 * held by the base handler. It then clears the matching magic mirror slot, refreshes the character
 * skin and firing point, recomputes gun ammo and reload stats, and spawns an event entity
 * describing the change. Emptying a weapon slot refills it with the configured naked weapon, which
 * goes back through EquipItem. RefreshGunStats reads the handler's lists, so it must run after the
 * slot state has changed.
 */
using System.Collections.Generic;
using Entitas;
using ProjectStar.Data;
using UnityEngine;

public class EquippedItems : EquippedItemsHandler
{
    public void EquipItem(GameEntity entity, Equipment equipment, bool swapWeapons = true)
    {
        // Discards the replaced item; callers that need it use the overload with the out
        // parameter.
        EquipItem(entity, equipment, out Equipment _, swapWeapons);
    }
    
    public void EquipItem(GameEntity entity, Equipment equipment, out Equipment unequippedEquipment, bool swapWeapons = true)
    {
        // The handler state is updated first because the skin, active weapon and gun stats below
        // all read it.
        DoEquipItem(equipment, out unequippedEquipment);

        // Equipping a part clears whatever the magic mirror holds for the same part type, so the
        // two never both fill that slot.
        if (entity.hasMagicMirrorEquippedItems && entity.magicMirrorEquippedItems.value != null)
        {
            entity.magicMirrorEquippedItems.value
                .UnequipMagicMirrorEquipmentByPartType(equipment.itemData.partType, entity.playerId.value, false);
        }

        if (equipment.itemData.partType == EquipmentPartType.TRINKET && unequippedEquipment != null)
        {
            // There was another trinket equipped.
            unequippedEquipment.GetItemName();
        }

        // The skin is optional here, unlike in the unequip paths, so every skin use below is
        // guarded.
        var skin = entity.transform.value.GetComponent<CharacterSkin>();
        if (skin)
        {
            skin.UpdateSkin(entity);
        }

        if (equipment.IsWeapon())
        {
            // An attack animation in progress is cut back to idle so it does not keep playing with
            // the new weapon.
            if (entity.isAttacking || entity.isChargeAttacking)
            {
                if (entity.hasAnimator)
                    entity.animator.value.Play(AnimatorHash.IdleState);
            }
            
            // EquipNakedWeapon passes false here, so a naked weapon fills the slot without taking
            // over the active weapon.
            if (swapWeapons)
            {
                // The change-equip animation trigger is skipped because equipping is not a manual
                // swap.
                SetActiveWeapon(entity, equipment.itemData.partType, false);
                
                if (skin)
                {
                    entity.firingPoint.value = skin.GetFiringPoint(equipment.itemData.weaponType);
                
                    // Update the firing point for any equipped "Art" assets
                    var artPrefabReference = entity.transform.value.GetComponentInChildren<ArtPrefabReference>();
                    if (artPrefabReference != null)
                    {
                        artPrefabReference.firingPoint.main = entity.firingPoint.value.main;
                        artPrefabReference.firingPoint.back = entity.firingPoint.value.back;
                    }
                }
            }
        }
        
        RefreshGunStats(entity);

        // The event carries both the new item and the one it replaced; the replaced item is null
        // when the slot was empty.
        Contexts.sharedInstance.game.CreateEntity().AddEquipmentChangedEvent(entity, equipment, unequippedEquipment);
    }
    
    /// <summary>
    /// Rebuilds ammo capacity and reload timings from the current equipment and rescales the
    /// current ammo to the new capacity. Callers must have updated the handler's lists first.
    /// </summary>
    private void RefreshGunStats(GameEntity entity)
    {
        // Reset weapon ammo total to zero
        int ammoMax = 0;
        int specialMax = 1; // We always start with 1 special ammo.
        Equipment gunEquipment = null;
        
        // Boosts are summed over every slot item, including the gun itself. The first slot item
        // whose weapon type is GUNS supplies the base capacity and the reload timings.
        foreach (var equipment in GetEquipmentList())
        {
            if (gunEquipment == null && equipment.itemData.weaponType == WeaponType.GUNS)
            {
                gunEquipment = equipment; // Set the gun equipment
            }
            // Get capacity from all items
            ammoMax += equipment.itemData.gunMaxAmmoBoost;
            specialMax += equipment.itemData.specialGunAmmoBoost;
        }
        // With no gun equipped the ammo components are left as they were, so trinket boosts are
        // only counted when a gun is present.
        if (gunEquipment == null)
            return; // No gun / no need to refresh the stats
        ammoMax += gunEquipment.itemData.gunAmmoCapacity; // Include the gun's base cap
        
        // Count trinkets
        foreach (var equip in GetTrinketList())
        {
            // Get special capacity from all items
            specialMax += equip.itemData.specialGunAmmoBoost;
            ammoMax += equip.itemData.gunMaxAmmoBoost; // Get ammo capacity from trinkets
        }
            
        //Use the ratio of ammo to refresh
        var gunAmmo = entity.gunAmmo.value;
        // Keeps the fill ratio. For example, 6 of 12 rounds with a new capacity of 20 gives
        // (int)(0.5 × 20) = 10. The cast truncates toward zero.
        var newAmmoAmount = (int)((float)gunAmmo.currValue / gunAmmo.maxValue * ammoMax);
        
        // Special ammo can never exceed total capacity. For example, a special total of 5 with a
        // capacity of 3 becomes 3.
        specialMax = Mathf.Min(specialMax, ammoMax);
        
        // Set the entity's ammo count
        entity.gunAmmo.value.maxValue = ammoMax;
        entity.gunAmmo.value.currValue = newAmmoAmount;
        // Initialize our count for the start of the game
        entity.gunAmmo.specialAmmoCount = specialMax;

        // The gun's new ammo info
        entity.ReplaceUpdatedGunAmmo(newAmmoAmount, newAmmoAmount, ammoMax);
        
        // Now we need to modify and update the reload components with the new weapon
        var reloadBulletDuration = gunEquipment.itemData.gunReloadBulletDuration;
        var reloadClipDuration = gunEquipment.itemData.gunReloadClipDuration;
        var reloadDelay = GameConfig.Instance.gunAmmoConfig.reloadDelay;
        
        // Reload durations come from the gun's item data, and the delay comes from the global gun
        // ammo config.
        entity.ReplaceGunReload(reloadBulletDuration, reloadClipDuration, reloadDelay);
        
        // Now let's reconcile some timers, but keep them in the same spot from before to avoid a bug
        GunReloadTimerUpdate.ReconcileGunReloadClipTimerWithNewGun(entity);
    }

    /// <summary>
    /// Each item goes through the full EquipItem path with swapWeapons left at true, so each weapon
    /// in the sequence becomes active in turn.
    /// </summary>
    public void EquipItems(GameEntity entity, IEnumerable<Equipment> equipments)
    {
        foreach (var equipment in equipments)
        {
            EquipItem(entity, equipment);
        }
    }

    public bool UnequipItem(GameEntity entity, EquipmentPartType partType)
    {
        return UnequipItem(entity, partType, out _);
    }
    
    /// <summary>
    /// A trinket cannot be removed this way, because DoUnequipItem rejects the TRINKET part type
    /// and returns false.
    /// </summary>
    public bool UnequipItem(GameEntity entity, EquipmentPartType partType, out Equipment unequippedEquipment)
    {
        var result = DoUnequipItem(partType, out unequippedEquipment);
        
        if (result)
        {
            if (entity.hasMagicMirrorEquippedItems && entity.magicMirrorEquippedItems.value != null)
            {
                entity.magicMirrorEquippedItems.value
                    .UnequipMagicMirrorEquipmentByPartType(partType, entity.playerId.value, false);
            }

            // Refills an emptied weapon slot with its naked weapon through EquipItem, which fires
            // its own change event. Other part types are ignored there.
            EquipNakedWeapon(entity, unequippedEquipment.itemData.partType);
            RefreshGunStats(entity);
            
            // Unlike EquipItem, this path calls the CharacterSkin component without a presence
            // check.
            entity.transform.value.GetComponent<CharacterSkin>().UpdateSkin(entity);
            
            Contexts.sharedInstance.game.CreateEntity().AddEquipmentChangedEvent(entity, null, unequippedEquipment);
        }

        return result;
    }
    
    /// <summary>
    /// Matches the equipped item by Guid rather than by reference. This is the only path in this
    /// class that removes a trinket.
    /// </summary>
    public bool UnequipItem(GameEntity entity, Equipment equipment)
    {
        var result = DoUnequipItem(equipment);
        
        if (result)
        {
            if (entity.hasMagicMirrorEquippedItems && entity.magicMirrorEquippedItems.value != null)
            {
                entity.magicMirrorEquippedItems.value
                    .UnequipMagicMirrorEquipmentByPartType(equipment.itemData.partType, entity.playerId.value, false);
            }
            
            EquipNakedWeapon(entity, equipment.itemData.partType);
            RefreshGunStats(entity);
            
            entity.transform.value.GetComponent<CharacterSkin>().UpdateSkin(entity);
            Contexts.sharedInstance.game.CreateEntity().AddEquipmentChangedEvent(entity, null, equipment);
        }

        return result;
    }

    public void UnequipAllItems(GameEntity entity, bool includeTrinkets = false)
    {
        // The removed list is filled before the naked weapons go in, so the events below cover
        // only items that were removed.
        DoUnequipAllItems(includeTrinkets, out var unequippedEquipment);

        // Both naked weapons are equipped with swapWeapons true, so each one in turn becomes the
        // active weapon.
        EquipAllNakedWeapon(entity);
        RefreshGunStats(entity);
        
        entity.transform.value.GetComponent<CharacterSkin>().UpdateSkin(entity);
        
        foreach (var unEquip in unequippedEquipment)
        {
            Contexts.sharedInstance.game.CreateEntity().AddEquipmentChangedEvent(entity, null, unEquip);
        }
        
        // Runs after the removal events, whereas the single-item paths clear the mirror before
        // doing anything else.
        if (entity.hasMagicMirrorEquippedItems && entity.magicMirrorEquippedItems.value != null)
        { 
            entity.magicMirrorEquippedItems.value.UnequipAll(entity.playerId.value);
        }
    }

    public bool SetActiveWeapon(GameEntity entity, WeaponCategory category, bool playChangeEquipAnim = true)
    {
        // Relies on the WeaponCategory values lining up with the weapon part type values.
        return SetActiveWeapon(entity, (EquipmentPartType) category, playChangeEquipAnim);
    }
        
    public bool SetActiveWeapon(GameEntity entity, EquipmentPartType partType, bool playChangeEquipAnim = true)
    {
        // The previous type is captured before the change so that a real change can be told apart
        // from re-selecting the same weapon.
        var prevActiveWeapon = entity.equippedItems.value.activeWeaponType;
        // Fails when the requested part slot is empty; in that case the animation, skin and event
        // steps are all skipped.
        var weaponSet = DoSetActiveWeapon(partType);
        if (weaponSet)
        {
            GetEquipment(partType, out var equipment);
            
            if (playChangeEquipAnim)
            {
                // The animator is used without a presence check, unlike in EquipItem.
                entity.animator.value.SetTrigger(AnimatorHash.ChangeEquip);
            }
            
            var skin = entity.transform.value.GetComponent<CharacterSkin>();
            if (skin)
            {
                skin.UpdateSkin(entity);
                entity.firingPoint.value = skin.GetFiringPoint(equipment.itemData.weaponType);
                
                // Update the firing point for any equipped "Art" assets
                var artPrefabReference = entity.transform.value.GetComponentInChildren<ArtPrefabReference>();
                if (artPrefabReference != null)
                {
                    artPrefabReference.firingPoint.main = entity.firingPoint.value.main;
                    artPrefabReference.firingPoint.back = entity.firingPoint.value.back;
                }
            }
            
            // Only create event when the weapon actually changes
            if (prevActiveWeapon != entity.equippedItems.value.activeWeaponType)
            {
                Contexts.sharedInstance.game.CreateEntity().AddActiveWeaponChangedEvent(entity, equipment);
            }
        }

        return weaponSet;
    }
    
    /// <summary>
    /// Swaps the active weapon to the "other" equippable weapon.
    /// This will only fail if only one weapon is currently equipped when the function is called.
    /// </summary>
    /// <returns>False if the swap fails to auto-maintain a character always having an equipped weapon.</returns>
    public bool SwapWeapon(GameEntity entity, bool playChangeEquipAnim = true)
    {
        // Picks the slot opposite the current active category. The swap fails, and nothing
        // changes, when that slot is empty.
        var newWeaponType = (EquipmentPartType)activeWeaponType.GetOppositeCategory();
        return GetEquipment(newWeaponType, out var equipment) && SetActiveWeapon(entity, newWeaponType, playChangeEquipAnim);
    }

    /// <summary>
    /// Equips the character with the naked weapon of the supplied part type, if the supplied part type is one of the weapons.
    /// </summary>
    private void EquipNakedWeapon(GameEntity owner, EquipmentPartType partType)
    {
        // Only the two weapon part types get a naked replacement; every other part type returns
        // without changes.
        if (partType == EquipmentPartType.WEAPON_MELEE || partType == EquipmentPartType.WEAPON_RANGED)
        {
            var nakedEquipment =
                partType == EquipmentPartType.WEAPON_MELEE
                    ? GameConfig.Instance.player.nakedMeleeWeapon
                    : GameConfig.Instance.player.nakedRangeWeapon;
            
            // Fetches the shared equipment instance by the configured Guid.
            var nakedEquipmentInstance = Contexts.sharedInstance.game.GetEquipment(nakedEquipment.Guid);
            
            var equippedItems = owner.equippedItems.value;
            
            // Equip the weapon
            equippedItems.EquipItem(owner, nakedEquipmentInstance, false);
            
            // Refresh the firing point
            equippedItems.GetActiveWeapon(out var activeEquipment);
            
            // The firing point follows the naked weapon only when no active weapon exists or the
            // active weapon has the same weapon type.
            if (activeEquipment == null || activeEquipment.itemData.weaponType == nakedEquipment.weaponType)
            {
                var skin = owner.transform.value.GetComponent<CharacterSkin>();
                    owner.firingPoint.value = skin.GetFiringPoint(nakedEquipment.weaponType);
            }
        }
    }

    private void EquipAllNakedWeapon(GameEntity owner)
    {
        // The melee weapon is equipped first and the ranged weapon second, so the ranged weapon's
        // SetActiveWeapon is the last one to run.
        var meleeInstance = Contexts.sharedInstance.game.GetEquipment(GameConfig.Instance.player.nakedMeleeWeapon.Guid);
        var rangeInstance = Contexts.sharedInstance.game.GetEquipment(GameConfig.Instance.player.nakedRangeWeapon.Guid);
        
        var equippedItems = owner.equippedItems.value;
            
        equippedItems.EquipItem(owner, meleeInstance);
        equippedItems.EquipItem(owner, rangeInstance);
    }
}

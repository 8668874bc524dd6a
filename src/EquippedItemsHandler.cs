/*
 * Holds one equipped item per non-trinket part type, plus a separate list of trinkets, and tracks
 * which weapon category is active. The protected Do methods change this state without side effects
 * and report what they removed. A derived class wraps them with entity, skin and event updates.
 * The active weapon can only be set to a part slot that currently holds an item.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class dedicated to handling equipped Equipment, which will be most importantly used to handle Items that the playerHero has equipped.
/// </summary>
public class EquippedItemsHandler 
{
    /// <summary>
    /// Keyed by part type, so equipping into an occupied slot overwrites the item that was there.
    /// </summary>
    private Dictionary<ProjectStar.Data.EquipmentPartType, Equipment> equips;
    /// <summary>
    /// Trinkets are not slotted; any number can be held at once.
    /// </summary>
    private List<Equipment> trinkets;

    public WeaponCategory activeWeaponType { get; private set; }

    public EquippedItemsHandler()
    {
        equips = new Dictionary<ProjectStar.Data.EquipmentPartType, Equipment>();
        trinkets = new List<Equipment>();
        // Starts as MELEE even though no item is equipped yet.
        activeWeaponType = WeaponCategory.MELEE;
    }

    public virtual IEnumerable<Equipment> GetEquipmentList()
    {
        // Returns the live values view, which reflects later changes and does not include
        // trinkets.
        return equips.Values;
    }

    public virtual IEnumerable<Equipment> GetTrinketList()
    {
        return trinkets;
    }

    public int GetNumberOfTricketsEquipped()
    {
        return trinkets.Count;
    }

    public Equipment GetFirstEquippedTrinket()
    {
        foreach (var equip in trinkets)
        {
            return equip;
        }
        return null;
    }

    public virtual bool GetEquipment(WeaponCategory category, out Equipment equipment)
    {
        // The cast relies on the WeaponCategory values matching the weapon part type values.
        return GetEquipment((ProjectStar.Data.EquipmentPartType) category, out equipment);
    }

    public virtual bool GetEquipment(ProjectStar.Data.EquipmentPartType partType, out Equipment equipment)
    {
        if (equips.TryGetValue(partType, out equipment))
        {
            return true;
        }

        return false;
    }

    public virtual bool GetActiveWeapon(out Equipment equipment)
    {
        var weaponType = activeWeaponType;
        
        return GetEquipment(weaponType, out equipment);
    }

    public virtual bool GetInactiveWeapon(out Equipment equipment)
    {
        var weaponType = activeWeaponType.GetOppositeCategory();
        
        return GetEquipment(weaponType, out equipment);
    }

    public virtual bool Contains(Equipment equipment)
    {
        var partType = equipment.itemData.partType;
        
        // Trinkets are found by list equality, while slot items are compared by item data Guid.
        if (partType == ProjectStar.Data.EquipmentPartType.TRINKET)
        {
            if (trinkets.Contains(equipment))
            {
                return true;
            }
        }
        else
        {
            if (GetEquipment(partType, out var outEquip))
            {
                if (outEquip.itemData.Guid == equipment.itemData.Guid)
                {
                    return true;
                }
            }
        }

        return false;
    }
    
    protected void DoEquipItem(Equipment equipment, out Equipment unequippedEquipment)
    {
        var partType = equipment.itemData.partType;
        
        // Trinkets skip the NakedPaws check below. When the same trinket is already present, it is
        // reported as unequipped and is still appended again.
        if (partType == ProjectStar.Data.EquipmentPartType.TRINKET)
        {
            unequippedEquipment = null;
            if (trinkets.Contains(equipment))
            {
                unequippedEquipment = equipment;
            }
              
            trinkets.Add(equipment);
            return;
        }

        // While the NakedPaws flag is set, only naked equipment can fill a slot; any other item is
        // dropped and the slots are left unchanged.
        if (GameplayHelper.GetMewGameFlags().HasFlag(MewGameFlags.NakedPaws)
            && !equipment.IsNakedEquipment())
        {
            unequippedEquipment = null;
            return; // No equipment can be equipped during NakedPaws
        }
        
        // Any previous occupant is reported before it is overwritten, and is null when the slot
        // was empty.
        GetEquipment(partType, out unequippedEquipment);

        equips[partType] = equipment;
    }
    
    protected bool DoUnequipItem(ProjectStar.Data.EquipmentPartType partType, out Equipment unequippedEquipment)
    {
        if (partType == ProjectStar.Data.EquipmentPartType.TRINKET)
        {
            Debug.LogError("Can't unequip a trinket using only the part type! Call the function using the equipment reference instead.");
            unequippedEquipment = null;
            return false;
        }

        // Returns false, with a null out value, when the slot is empty.
        return GetEquipment(partType, out unequippedEquipment) && equips.Remove(partType);
    }

    protected bool DoUnequipItem(Equipment equipment)
    {
        var partType = equipment.itemData.partType;
        
        if (partType == ProjectStar.Data.EquipmentPartType.TRINKET)
        {
            // Removes only the first trinket whose Guid matches.
            var trinket = trinkets.Find(item => item.itemData.Guid == equipment.itemData.Guid);
            if (trinket != null)
            {
                trinkets.Remove(trinket);
                return true;
            }
        }
        else
        {
            if (GetEquipment(partType, out var outEquip))
            {
                // Removes the slot item only when it is the same item by Guid, so a different item
                // of the same part type is left equipped.
                if (equipment.itemData.Guid == outEquip.itemData.Guid)
                {
                    return equips.Remove(partType);
                }
            }
        }

        return false;
    }

    protected void DoUnequipAllItems(bool includeTrinkets, out List<Equipment> unequippedEquipment)
    {
        unequippedEquipment = new List<Equipment>();
        
        // Items are copied out before Clear, so the caller still gets everything that was removed.
        foreach (var equip in equips.Values)
        {
            unequippedEquipment.Add(equip);
        }
        
        equips.Clear();
        
        // Unequip trinkets?
        if (includeTrinkets)
            UnequipAllTrinkets(ref unequippedEquipment);
    }

    protected void UnequipAllTrinkets(ref List<Equipment> unequippedEquipment)
    {
        // Get the trinkets out
        foreach (var equip in trinkets)
        {
            unequippedEquipment.Add(equip);
        }
        trinkets.Clear();
    }

    protected bool DoSetActiveWeapon(ProjectStar.Data.EquipmentPartType partType)
    {
        if (GetEquipment(partType, out _))
        {
            // Any occupied part type is accepted and cast straight to a WeaponCategory.
            activeWeaponType = (WeaponCategory) partType;
            return true;
        }
        return false;
    }
}

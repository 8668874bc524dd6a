/*
 * Orders equipment for inventory display by running a chain of comparisons and returning the first
 * non-zero result. First come weapons whose type matches an entry in the equipped table, then
 * equipped items, then part type. Weapon type is compared next when both items are weapons, then
 * items with a preview entity come first, and finally higher level wins. Ties between equipped
 * items are broken by the owner's playerId. The equipped table is passed to the constructor and
 * kept by reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using ProjectStar;
//----------------------------------------------------------------------
public class EquipmentComparer : IComparer<Equipment>
{
    public delegate int EquipmentCompareFunc(Equipment eq1, Equipment eq2);

    /// <summary>
    /// Equipment currently equipped; CompareByEquippedWeaponTypeFamily searches it by weapon type.
    /// </summary>
    private List<Equipment> currEquippedWeaponTypeTable;

    //----------------------------------------------------------------------
    public EquipmentComparer(List<Equipment> equippedWeaponTypes)
    {
        currEquippedWeaponTypeTable = equippedWeaponTypes;
    }

    //----------------------------------------------------------------------
    public int Compare(Equipment eq1, Equipment eq2)
    {
        // Rebuilt on every call; the order of the Add calls is the sort priority.
        var compareFuncTable = new List<EquipmentCompareFunc>();
        compareFuncTable.Add(CompareByEquippedWeaponTypeFamily);
        compareFuncTable.Add(CompareByEquipped);
        compareFuncTable.Add(CompareByType);
        // Weapon type only takes part when both items are non-null weapons.
        if (eq1 != null && eq2 != null && EquipmentExtensions.IsWeapon(eq1) && EquipmentExtensions.IsWeapon(eq2))
        {
            compareFuncTable.Add(CompareByWeaponType);
        }
        compareFuncTable.Add(CompareNotificationPreview);
        compareFuncTable.Add(CompareByEquipmentItemLevel);

        foreach(EquipmentCompareFunc compareFunc in compareFuncTable)
        {
            int compareResult = compareFunc(eq1, eq2);
            if (compareResult != 0)
            {
                return compareResult;
            }
        }

        // Every comparison in the chain found the items equal.
        return 0;
    }

    //----------------------------------------------------------------------
    public int CompareNotificationPreview(Equipment eq1, Equipment eq2)
    {
        // An item counts as previewed when the GUI context has a preview-state entity with its
        // GUID.
        bool eq1PreviewEntityExists = Contexts.sharedInstance.gUI.GetEntityWithInventoryItemPreviewStateGUID(eq1.itemData.Guid) != null;
        bool eq2PreviewEntityExists = Contexts.sharedInstance.gUI.GetEntityWithInventoryItemPreviewStateGUID(eq2.itemData.Guid) != null;
        // bool orders false before true, so the reversed operands put the item with a preview
        // entity first: eq1 with one and eq2 without gives -1.
        int compareResult = eq2PreviewEntityExists.CompareTo(eq1PreviewEntityExists);
        if (compareResult == 0)
        {
            // Equal preview state falls through to level, so the later CompareByEquipmentItemLevel
            // in the chain only repeats this result.
            return CompareByEquipmentItemLevel(eq1, eq2);
        }
        else
        {
            return compareResult;
        }
    }

    //----------------------------------------------------------------------
    public int CompareByType(Equipment eq1, Equipment eq2)
    {
        return eq1.itemData.partType.CompareTo(eq2.itemData.partType);
    }

    //----------------------------------------------------------------------
    public int CompareByWeaponType(Equipment eq1, Equipment eq2)
    {
        return eq1.itemData.weaponType.CompareTo(eq2.itemData.weaponType);
    }

    //----------------------------------------------------------------------
    public int CompareByEquipped(Equipment eq1, Equipment eq2)
    {
        GameEntity eq1Owner    = eq1.GetEquippedOwner();
        GameEntity eq2Owner    = eq2.GetEquippedOwner();

        if (eq1Owner != null && eq2Owner != null)
        {
            // When both are equipped, the lower playerId comes first.
            return eq1Owner.playerId.value.CompareTo(eq2Owner.playerId.value);
        }
        else if (eq1Owner == null && eq2Owner == null)
        {
            // Don't change the order
            return 0;
        }
        else if (eq1Owner != null)
        {
            // Equipped sorts before unequipped.
            return -1;
        }
        else
        {
            return 1;
        }
    }

    //----------------------------------------------------------------------
    public int CompareByEquippedWeaponTypeFamily(Equipment eq1, Equipment eq2)
    {
        if (!EquipmentExtensions.IsWeapon(eq1) || !EquipmentExtensions.IsWeapon(eq2))
        {
            return 0;
        }

        // Find returns the first equipped item of the same weapon type, or null.
        Equipment eq1EquippedWeaponType     = currEquippedWeaponTypeTable.Find(item => item.itemData.weaponType == eq1.itemData.weaponType);
        Equipment eq2EquippedWeaponType     = currEquippedWeaponTypeTable.Find(item => item.itemData.weaponType == eq2.itemData.weaponType);

        if (eq1EquippedWeaponType != null && eq2EquippedWeaponType != null)
        {
            // Uses the owner of the matched equipped item, not the owner of eq1 or eq2 themselves.
            return eq1EquippedWeaponType.GetEquippedOwner().playerId.value.CompareTo(eq2EquippedWeaponType.GetEquippedOwner().playerId.value);
        }
        else if (eq1EquippedWeaponType == null && eq2EquippedWeaponType == null)
        {
            // Don't change the order
            return 0;
        }
        else if (eq1EquippedWeaponType != null)
        {
            return -1;
        }
        else
        {
            return 1;
        }        
    }

    //----------------------------------------------------------------------
    public int CompareByEquipmentItemLevel(Equipment eq1, Equipment eq2)
    {
        if (eq1 != null && eq2 != null)
        {
            // The operands are reversed for descending order, so level 5 comes before level 3.
            return eq2.level.currValue.CompareTo(eq1.level.currValue);
        }
        else if (eq1 == null && eq2 == null)
        {
            // Don't change the order
            return 0;
        }
        else if (eq1 != null)
        {
            // Non-null sorts before null.
            return -1;
        }
        else
        {
            return 1;
        }        
    }
}

/*
 * Orders ship blueprints and ship spells: equipped items first, then items with a preview entity,
 * then blueprints by the type of their first ability and that ability's stat type. The equipped
 * and preview steps only act when both items are blueprints or both are ship spells; a mixed pair
 * gets 0 at those steps. The first non-zero result decides.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
//----------------------------------------------------------------------
public class ShipItemComparer : IComparer<InventoryItemBase>
{
    public delegate int ShipItemCompareFunc(InventoryItemBase item1, InventoryItemBase item2);

    //----------------------------------------------------------------------
    public int Compare(InventoryItemBase item1, InventoryItemBase item2)
    {
        var compareFuncTable = new List<ShipItemCompareFunc>();
        compareFuncTable.Add(CompareByEquipped);
        compareFuncTable.Add(CompareNotificationPreview);
        compareFuncTable.Add(CompareByBlueprintType);        

        foreach (ShipItemCompareFunc compareFunc in compareFuncTable)
        {
            int compareResult = compareFunc(item1, item2);
            if (compareResult != 0)
            {
                return compareResult;
            }
        }

        return 0;
    }

    //----------------------------------------------------------------------
    public int CompareByBlueprintType(InventoryItemBase item1, InventoryItemBase item2)
    {
        // Returns 0 unless both items are blueprints with at least one ability each.
        if (item1 != null && item2 != null)
        {
            var ship1                   = item1 as ShipBlueprint;
            var ship2                   = item2 as ShipBlueprint;

            if (ship1 != null && ship2 != null)
            {
                // Only the first ability counts; FirstOrDefault gives null on an empty list.
                var ability1            = ship1.itemData.shipBlueprintAbilities.FirstOrDefault();
                var ability2            = ship2.itemData.shipBlueprintAbilities.FirstOrDefault();
                if (ability1 != null && ability2 != null)
                {                
                    int compareResult   = ability1.abilityType.CompareTo(ability2.abilityType);
                    if (compareResult == 0)
                    {
                        // When the ability type is the same, stat type breaks the tie.
                        compareResult   = ability1.statAdjustment.shipStatType.CompareTo(ability2.statAdjustment.shipStatType);
                    }

                    return compareResult;
                }
            }
        }

        return 0;
    }

    //----------------------------------------------------------------------
    public int CompareByEquipped(InventoryItemBase item1, InventoryItemBase item2)
    {
        // Equipped state on the left, etc    
        if (item1 != null && item2 != null)
        {
            if ((item1 as ShipBlueprint != null && item2 as ShipBlueprint != null) ||
                (item1 as ShipSpell != null && item2 as ShipSpell != null))
            {
                // The reversed operands put equipped first: item1 equipped and item2 not gives -1.
                return item2.IsEquipped().CompareTo(item1.IsEquipped());
            }
        }

        // Don't change the order
        return 0;
    }

    //----------------------------------------------------------------------
    public int CompareNotificationPreview(InventoryItemBase item1, InventoryItemBase item2)
    {
        if (item1 != null && item2 != null)
        {
            if ((item1 as ShipBlueprint != null && item2 as ShipBlueprint != null) ||
                (item1 as ShipSpell != null && item2 as ShipSpell != null))
            {
                bool item1AlreadyPreviewed  = Contexts.sharedInstance.gUI.GetEntityWithInventoryItemPreviewStateGUID(item1.GetGUID()) != null;
                bool item2AlreadyPreviewed  = Contexts.sharedInstance.gUI.GetEntityWithInventoryItemPreviewStateGUID(item2.GetGUID()) != null;
                // Uses the same reversed bool comparison, so an item with a preview entity sorts
                // first.
                return item2AlreadyPreviewed.CompareTo(item1AlreadyPreviewed);
            }
        }

        // Don't change the order
        return 0;
    }
}

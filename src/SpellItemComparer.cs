/*
 * Orders player spells by owner, then elemental type, then preview state, then descending level,
 * taking the first non-zero result. Owned spells come before unowned ones, and two owned spells
 * are ordered by playerId. The preview step itself falls back to level, so the last step only
 * repeats it. A spell that is null or lacks a level config gets 1 from the owner and element steps
 * on either side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
//----------------------------------------------------------------------
public class SpellItemComparer : IComparer<Spell>
{
    public delegate int SpellItemCompareFunc(Spell item1, Spell item2);

    //----------------------------------------------------------------------
    public int Compare(Spell item1, Spell item2)
    {
        var compareFuncTable = new List<SpellItemCompareFunc>();
        compareFuncTable.Add(CompareByEquippedSpell);
        compareFuncTable.Add(CompareBySpellItemElementalType);
        compareFuncTable.Add(CompareNotificationPreview);
        compareFuncTable.Add(CompareBySpellItemLevel);        

        foreach (SpellItemCompareFunc compareFunc in compareFuncTable)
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
    public int CompareByEquippedSpell(Spell item1, Spell item2)
    {
        // spellLevelConfig is looked up again each time it is read.
        if (item1 != null && item1.spellLevelConfig != null &&
            item2 != null && item2.spellLevelConfig != null)
        {
            GameEntity item1Owner      = item1.GetSpellOwner();
            GameEntity item2Owner      = item2.GetSpellOwner();

            if (item1Owner != null && item2Owner != null)
            {
                // When both spells are owned, the lower playerId comes first.
                return item1Owner.playerId.value.CompareTo(item2Owner.playerId.value);
            }
            else if (item1Owner == null && item2Owner == null)
            {
                // Don't change the order
                return 0;
            }
            else if (item1Owner != null)
            {
                // Owned sorts before unowned.
                return -1;
            }
            else
            {
                return 1;
            }
        }
        else
        {
            return 1;
        }
    }    

    //----------------------------------------------------------------------
    public int CompareBySpellItemElementalType(Spell item1, Spell item2)
    {
        if (item1 != null && item1.spellLevelConfig != null &&
            item2 != null && item2.spellLevelConfig != null)
        {
            // Different elements are ordered by their elemental type value.
            if (item1.spellLevelConfig.elementalType != item2.spellLevelConfig.elementalType)
            {
                return item1.spellLevelConfig.elementalType.CompareTo(item2.spellLevelConfig.elementalType);
            }
            else if (item1.spellLevelConfig.elementalType == item2.spellLevelConfig.elementalType)
            {
                // Don't change the order
                return 0;
            }
        }

        return 1;
    }    

    //----------------------------------------------------------------------
    public int CompareBySpellItemLevel(Spell item1, Spell item2)
    {
        if (item1 != null && item1.spellLevelConfig != null &&
            item2 != null && item2.spellLevelConfig != null)
        {
            // The reversed operands give descending level, so level 4 comes before level 2.
            return item2.level.currValue.CompareTo(item1.level.currValue);
        }
        else
        {
            // Unlike the owner and element steps, missing data gives 0 here.
            return 0;
        }
    }

    //----------------------------------------------------------------------
    public int CompareNotificationPreview(Spell item1, Spell item2)
    {
        bool item1AlreadyPreviewed  = Contexts.sharedInstance.gUI.GetEntityWithInventoryItemPreviewStateGUID(item1.spellConfig.Guid) != null;
        bool item2AlreadyPreviewed  = Contexts.sharedInstance.gUI.GetEntityWithInventoryItemPreviewStateGUID(item2.spellConfig.Guid) != null;
        // bool orders false before true, so the reversed operands put the spell with a preview
        // entity first.
        int compareResult           = item2AlreadyPreviewed.CompareTo(item1AlreadyPreviewed);
        if (compareResult == 0)
        {
            // Equal preview state falls through to descending level.
            return CompareBySpellItemLevel(item1, item2);
        }
        else
        {
            return compareResult;
        }
    }
}

/*
 * Orders quest items so that those with an inventory preview entity come first. After that, items
 * are ordered by the position of their category in the configured quest item category table.
 * Compare stops at the first non-zero result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
//----------------------------------------------------------------------
public class QuestItemComparer : IComparer<QuestItem>
{
    public delegate int QuestItemCompareFunc(QuestItem item1, QuestItem item2);

    //----------------------------------------------------------------------
    public int Compare(QuestItem item1, QuestItem item2)
    {
        var compareFuncTable = new List<QuestItemCompareFunc>();
        compareFuncTable.Add(CompareNotificationPreview);
        compareFuncTable.Add(CompareByQuestItemCategoryName);

        foreach (QuestItemCompareFunc compareFunc in compareFuncTable)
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
    public int CompareByQuestItemCategoryName(QuestItem item1, QuestItem item2)
    {
        // When either item or its category is null, this falls through to 1, as it also does when
        // item1's category comes later in the table.
        if (item1 != null && item1.questItemCategory != null &&
            item2 != null && item2.questItemCategory != null)
        {
            // -1 is kept for a category that is not in the table, so such an item sorts ahead of
            // every listed category.
            int item1CategoryNameIndex = -1;
            int item2CategoryNameIndex = -1;

            var questItemCategoryTable = AddressableSingletonScriptableObject<GameConfig>.Instance.questItemCategoryTable.contentTable;
            for (int contentTableIndex = 0;
                     contentTableIndex < questItemCategoryTable.Count;
                     contentTableIndex++)
            {
                var currItem            = questItemCategoryTable[contentTableIndex];
                // The -1 guard keeps the first matching index if a category appears more than
                // once.
                if (item1CategoryNameIndex == -1 &&
                    string.Equals(currItem, item1.questItemCategory))
                {
                    item1CategoryNameIndex = contentTableIndex;
                }

                if (item2CategoryNameIndex == -1 &&
                    string.Equals(currItem, item2.questItemCategory))
                {
                    item2CategoryNameIndex = contentTableIndex;
                }
            }

            // Example: with the table "A","B","C", item1 in "C" (index 2) and item2 in "A" (index
            // 0) reach the final return 1; swapped, the result is -1.
            if (item1CategoryNameIndex < item2CategoryNameIndex)
            {
                return -1;
            }
            else if (item1CategoryNameIndex == item2CategoryNameIndex)
            {
                // Don't change the order
                return 0;
            }
        }

        return 1;
    }

    //----------------------------------------------------------------------
    public int CompareNotificationPreview(QuestItem item1, QuestItem item2)
    {
        bool invItemAlreadyPreviewed = Contexts.sharedInstance.gUI.GetEntityWithInventoryItemPreviewStateGUID(item1.Guid) != null;
        bool equipAlreadyPreviewed   = Contexts.sharedInstance.gUI.GetEntityWithInventoryItemPreviewStateGUID(item2.Guid) != null;
        
        // bool orders false before true, so the reversed operands give -1 when item1 has a preview
        // entity and item2 does not.
        return equipAlreadyPreviewed.CompareTo(invItemAlreadyPreviewed);
    }
}

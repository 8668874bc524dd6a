/*
 * Tracks quest items in two lists, newly awarded and used, keeping each item in at most one.
 * Awarding creates a GUI preview entity for the item's Guid if none exists, and moving an item to
 * the used list destroys that preview. The getters yield lazily from the live lists, so changing a
 * list while iterating it throws.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class QuestItemContainer
{
	//This new item is awarded, which is unillustrated.
	List<QuestItem> awardedTable = new List<QuestItem>();

	//This list is to be illustrated, including the previous pending object awardedTable.
	List<QuestItem> usedTable = new List<QuestItem>();

    public IEnumerable<QuestItem> GetAwardedQuestItems()
    {
        foreach (var questItem in awardedTable)
        {
            yield return questItem;
        }
    }

    public IEnumerable<QuestItem> GetUsedQuestItems()
    {
        foreach (var questItem in usedTable)
        {
	        yield return questItem;
        }
    }

	public void AddToAwardedTable(QuestItem questItem)
	{
		// An item already in either list is ignored, so re-awarding a used item does nothing.
		if (!AwardedTableContains(questItem) && !UsedTableContains(questItem))
		{
			// Create if not created already
			if (Contexts.sharedInstance != null && Contexts.sharedInstance.game != null)
			{
				var questItemPreview = Contexts.sharedInstance.gUI.GetEntityWithInventoryItemPreviewStateGUID(questItem.Guid);
				if (questItemPreview == null)
				{
					Contexts.sharedInstance.gUI.CreateEntity().AddInventoryItemPreviewState(GenericTabType.QuestItem, GenericTabType.QuestItem, questItem.Guid);
				}
			}

			awardedTable.Add(questItem);
		}
	}

    public void AddToUsedTable(QuestItem questItem, bool validateOccupancyInAwardedTable = true)
    {
        // With the flag true, only items in the awarded list can move; passing false lets an item
        // go straight to used.
        if (AwardedTableContains(questItem))
        {
            awardedTable.Remove(questItem);
        }
        else if (validateOccupancyInAwardedTable)
            return;

        // Duplicates are skipped, and the preview is destroyed only on the first add.
        if (!UsedTableContains(questItem))
		{
			usedTable.Add(questItem);

			// Remove if exists
			if (Contexts.sharedInstance != null && Contexts.sharedInstance.game != null)
			{
				var questItemPreview = Contexts.sharedInstance.gUI.GetEntityWithInventoryItemPreviewStateGUID(questItem.Guid);
				if (questItemPreview != null)
				{
					questItemPreview.isDestroyed = true;
				}
			}
		}
    }

    public bool AwardedTableContains(QuestItem questItem)
    {
	    return awardedTable.Contains(questItem);
    }

    public bool UsedTableContains(QuestItem questItem)
    {
	    return usedTable.Contains(questItem);
    }

    public void ClearAllTable()
    {
        awardedTable.Clear();
        usedTable.Clear();
    }
}

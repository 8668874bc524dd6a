/*
 * Reacts to each collected chest by choosing which completion UI to show. Initialize subscribes
 * OnChestIDCollected to the chestIDObtained relay. On each event, the handler checks whether the
 * chest finished its dungeon or its overworld region, using the chests recorded in the current
 * save. On completion it plays the title panel's completion presentation and, from its callback,
 * shows the dungeon or region panel and then any unique chest title. Otherwise it shows the
 * progress counter and the unique title at once.
 */
using Entitas;
using Gardaro;
using ProjectStar;
using UnityEngine;

public class ChestIDCollectedHandler : IInitializeSystem
{
    public ChestIDCollectedHandler(Contexts contexts)
    {
    }

    public void Initialize()
    {

        // The relay refuses a listener it already holds, so the handler is registered once
        // however many entries the database has.
        foreach (var chest in AddressableSingletonScriptableObject<ChestDatabase>.Instance.contentTable)
        {
            Relays.chestEvents.chestIDObtained.AddListener(OnChestIDCollected);
        }
    }

    void OnChestIDCollected(ChestID chestID)
    {
        bool dungeonCompleted = CheckDungeonComplete(chestID);
        bool uniqueChestPlundered = chestID.uniqueChest && !string.IsNullOrEmpty(chestID.uniqueChestName);
        bool isOverworldRegionCompleted = IsOverworldRegionCompleted(chestID);
        // Inside the callback, a dungeon completion wins over a region completion; the achievement
        // count is raised right away, not when the callback runs.
        if (dungeonCompleted || isOverworldRegionCompleted)
        {
            Contexts.sharedInstance.gUI.instanceTitlePanel.value.CompletePresentation(true, () =>
            {
                DungeonCompletePanel panel = Contexts.sharedInstance.gUI.dungeonCompletePanel.value;

                if (dungeonCompleted)
                {
                    panel.Show(chestID.dungeonSceneData);
                }
                else if (isOverworldRegionCompleted)
                {
                    panel.ShowOverworldRegionCompleted(chestID.mapRegion);
                }


                if (uniqueChestPlundered)
                {
                    Contexts.sharedInstance.gUI.ShowChestTitleUIPanel(chestID);
                }
            });
            if (dungeonCompleted)
            {
                SaveGameManager.Instance.currSaveSlot.achievementTracker[AchievementCondition.COMPLETE_DUNGEONS_COUNT]++;
            }
        }
        else
        {
            Contexts.sharedInstance.gUI.instanceTitlePanel.value.ShowInProgressCounter(chestID);
            if (uniqueChestPlundered)
            {
                Contexts.sharedInstance.gUI.ShowChestTitleUIPanel(chestID);
            }

        }
    }

    /// <summary>
    /// The collected chest is in the table too, so the region counts as done only if that chest is
    /// already recorded in the save when this runs.
    /// </summary>
    bool IsOverworldRegionCompleted(ChestID targetChestID)
    {
        if (targetChestID.chestUsage != ChestID.ChestUsage.Overworld)
        {
            return false;
        }

        var chestDatabase = AddressableSingletonScriptableObject<ChestDatabase>.Instance;

        foreach(var chestdata in chestDatabase.contentTable)
        {
            ChestID chest = chestdata.Value;
            if (chest.chestUsage == ChestID.ChestUsage.Overworld && chest.mapRegion == targetChestID.mapRegion
                && !SaveGameChestID.currSaveFileInstance.ContainsKey(chest))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns false for a missing or overworld scene and for a scene with no collection; a
    /// collection with no chests counts as complete because the loop never runs.
    /// </summary>
    bool CheckDungeonComplete(ChestID chestID)
    {
        SceneData sceneData = chestID.dungeonSceneData;
        if (sceneData == null || sceneData.isOverworld)
        {
            return false;
        }
        var chestDungeonCollection = AddressableSingletonScriptableObject<ChestDatabase>.Instance.GetChestDungeonCollection(sceneData);

        if (chestDungeonCollection != null)
        {
            for(int i =0; i < chestDungeonCollection.collections.Count; i++)
            {
                ChestID chest = chestDungeonCollection.collections[i];
                if (!SaveGameChestID.currSaveFileInstance.ContainsKey(chest))
                {

                    return false;
                }
            }
        }
        else
        {
            return false;
        }


        return true;

    }
}

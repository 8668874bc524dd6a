using Gardaro;
using UnityEngine;
using ProjectStar;
using ProjectStar.Data;
/// <summary>
/// Works out progress from save data and forwards stats and unlocks to the platform handler; with
/// no services object it computes and sends nothing.
/// </summary>
public class AchievementManager : SingletonMonoBehaviour<AchievementManager>
{
    IAchievements platformAchievementHandler
    {
        get
        {
            return GBGameServices.Instance?.achievements;
        }
    }

    /// <summary>
    /// The callback runs per platform call, so it may fire twice per achievement: once for the
    /// stat, once for the unlock.
    /// </summary>
    public void UpdateAchievementsWithCondition(AchievementCondition achievementCondition, System.Action<string> callbackForEachAchievement = null)
    {
        var achievementDataSet = AchievementContainer.Instance.GetAchievementsWithCondition(achievementCondition);
        foreach(var achievementData in achievementDataSet)
        {
            UpdateConditionalAchievement(achievementData, callbackForEachAchievement);
        }
    }

    public void UpdateAchievementsWithKey(KeyData key, System.Action<string> callbackForEachAchievement = null)
    {
        UpdateAchievementsWithKey(key.Guid, callbackForEachAchievement);
    }

    public void UpdateAchievementsWithKey(string keyGuid, System.Action<string> callbackForEachAchievement = null)
    {
        var achievementDataSet = AchievementContainer.Instance.GetAchievementsWithKey(keyGuid);
        foreach(var achievementData in achievementDataSet)
        {
            UpdateKeyedAchievement(achievementData, callbackForEachAchievement);
        }
    }

    public void UpdateAllAchievements(System.Action<string> callbackForEachAchievement = null)
    {
        foreach(var achievementData in AchievementContainer.Instance.collection)
        {
            UpdateAchievement(achievementData, callbackForEachAchievement);
        }
    }

    public void UpdateAllKeyedAchievements(System.Action<string> callbackForEachAchievement = null)
    {
        foreach(var achievementData in AchievementContainer.Instance.collection)
        {
            if(achievementData.linkedToKeys)
                UpdateKeyedAchievement(achievementData, callbackForEachAchievement);
        }
    }

    void UpdateAchievement(AchievementData achievement, System.Action<string> callback = null)
    {
        if (achievement.linkedToKeys)
        {
            UpdateKeyedAchievement(achievement, callback);
        }
        else
        {
            UpdateConditionalAchievement(achievement, callback);
        }
    }

    /// <summary>
    /// Counts the linked keys present in the current save; reaching the full count unlocks, e.g. 3
    /// of 3 keys.
    /// </summary>
    void UpdateKeyedAchievement(AchievementData achievement, System.Action<string> callback = null)
    {
        int controlCounter = 0;
        foreach (KeyData key in achievement.LinkedKeys)
        {
            if (SaveGameKeyData.currSaveFileInstance.ContainsKey(key))
            {
                ++controlCounter;
            }
        }
        // Key-linked achievements have no stat, so this call sends nothing for them.
        UpdateAchievementProgress(achievement, controlCounter, callback);
        // The unlock is sent again on every update after the threshold is reached; nothing here
        // remembers earlier unlocks.
        if (controlCounter >= achievement.ConditionThresholdValue)
        {
            CompleteAchievement(achievement, callback);
        }
    }

    /// <summary>
    /// Reads the counter from the active save slot's tracker; a missing slot leaves aTracker null
    /// and the indexer throws.
    /// </summary>
    void UpdateConditionalAchievement(AchievementData achievement, System.Action<string> callback = null)
    {
        var aTracker = SaveGameManager.Instance.currSaveSlot?.achievementTracker;

        int val = aTracker[achievement.LinkedCondition];
        UpdateAchievementProgress(achievement, val, callback);
        if (val >= achievement.ConditionThresholdValue)
        {
            CompleteAchievement(achievement, callback);
        }
    }

    void CompleteAchievement(AchievementData achievement, System.Action<string> callback = null)
    {
        // The platform gets the numeric id as a decimal string, e.g. 12 becomes "12".
        platformAchievementHandler?.UnlockAchievement(achievement.achievementID.ToString(), callback);
    }

    void UpdateAchievementProgress(AchievementData achievement, int val, System.Action<string> callback = null)
    {
        if (achievement.HasLinkedStat())
        {
            platformAchievementHandler?.UpdateStat(achievement.LinkedStatName, val, callback);
        }
    }

    /// <summary>
    /// Rebuilds the derived counters from a loaded save so that progress made before tracking
    /// existed is counted.
    /// </summary>
    public static void UpdateSaveFileAchievementTracking(SaveGameData saveData)
    {
        var questTable = AddressableSingletonScriptableObject<QuestDatabase>.Instance.contentTable;
        var chestTable = AddressableSingletonScriptableObject<ChestDatabase>.Instance.contentTable;
        var chestDungeonTable = AddressableSingletonScriptableObject<ChestDatabase>.Instance.chestDungeonTable;
        var posterTable = AddressableSingletonScriptableObject<TavernWantedPosterDatabase>.Instance.contentTable;
        var puzzleTable = AddressableSingletonScriptableObject<PuzzleAnswerDatabase>.Instance.contentTable;
        var equipmentTable = AddressableSingletonScriptableObject<EquipmentDatabase>.Instance.contentTable;
        var hiddenList = AddressableSingletonScriptableObject<QuestDatabase>.Instance.hiddenItemQuestList;
        int completedQuestCount = 0;
        foreach(var ele in questTable)
        {
            // Quests with no completion key never count.
            if (ele.Value.questCompleteKey != null && saveData.savedKeyData.ContainsKey(ele.Value.questCompleteKey))
            {
                ++completedQuestCount;
            }
        }

        int chestOpenCount = 0;
        foreach (var ele in chestTable)
        {
            if (saveData.savedChestData.ContainsKey(ele.Value))
            {
                ++chestOpenCount;
            }
        }

        int chestDungeonOpenCount = 0;
        foreach (var ele in chestDungeonTable)
        {
            // A dungeon counts only when every chest in its collection is opened; a dungeon with
            // no chests counts as done.
            bool fullDungeonLooted = true;
            foreach (var chestId in ele.Value.collections)
            {
                if (!saveData.savedChestData.ContainsKey(chestId))
                {
                    fullDungeonLooted = false;
                    break;
                }
            }
            if (fullDungeonLooted)
            {
                ++chestDungeonOpenCount;
            }
        }

        int posterCompleteCount = 0;
        foreach(var ele in posterTable)
        {
            if (saveData.savedWantedPosterData.ContainsPoster(ele.Value)) 
            {
                ++posterCompleteCount;
            }
        }

        int puzzleCompleteCount = 0;
        foreach (var ele in puzzleTable)
        {
            // This check uses a helper, not saveData, so it may reflect state other than the save
            // passed in.
            if (PuzzleHelper.IsPuzzleAnswerLootedCompletely(ele.Value))
            {
                ++puzzleCompleteCount;
            }
        }

        int eqCount = 0;
        foreach (var ele in equipmentTable)
        {
            // Equipment flagged as naked is excluded from the obtained count.
            if (saveData.savedEquipmentData.equipmentSaveData.ContainsKey(ele.Key) && !ele.Value.IsNakedEquipment())
            {
                ++eqCount;
            }
        }

        int hiddenItemFoundQuestCount = 0;
        foreach (var wep in hiddenList)
        {
            if (saveData.savedQuestData.questStates.TryGetValue(wep.Guid, out QuestSaveData q) && q.completed)
            {
                ++hiddenItemFoundQuestCount;
            }
        }

        // These setters re-evaluate the matching achievements only during play; otherwise the
        // values are just stored.
        saveData.achievementTracker[AchievementCondition.COMPLETE_QUESTS_COUNT] = completedQuestCount;
        saveData.achievementTracker[AchievementCondition.OPEN_CHESTS_COUNT] = chestOpenCount;
        saveData.achievementTracker[AchievementCondition.COMPLETE_DUNGEONS_COUNT] = chestDungeonOpenCount;
        saveData.achievementTracker[AchievementCondition.WANTED_POSTERS_COMPLETED] = posterCompleteCount;
        saveData.achievementTracker[AchievementCondition.PUZZLES_COMPLETED] = puzzleCompleteCount;
        saveData.achievementTracker[AchievementCondition.OBTAIN_EQUIPMENT] = eqCount;
        saveData.achievementTracker[AchievementCondition.FIND_HIDDEN_ITEMS] = hiddenItemFoundQuestCount;

        // Keyed achievements are not driven by the tracker, so they are refreshed here separately.
        if(AchievementManager.Instance != null)
            AchievementManager.Instance.UpdateAllKeyedAchievements();
    }
}

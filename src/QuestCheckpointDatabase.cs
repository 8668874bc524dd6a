/*
 * Keeps, per quest, the checkpoints a player can be restored to, and drops a quest's entry once
 * the save file holds its completion key. The table is cleared on Awake and OnDisable, so entries
 * exist only while the asset is enabled and are rebuilt through UpdateEntry. UpdateEntry first
 * runs the completion check, which itself removes the entry, then replaces or creates the
 * checkpoint.
 */
using System.Collections.Generic;
using UnityEngine;


//contains all valid checkpoints, meant for player restoration. based on as recent quests as possible
public class QuestCheckpointDatabase : AddressableSingletonScriptableObject<QuestCheckpointDatabase>
{
    [System.Serializable]
    public class QuestCheckpointDict : UnitySerializedDictionary<QuestData, List<QuestCheckpointInfo>>
    {
    }

    [System.Serializable]
    public struct QuestCheckpointInfo
    {
        public Vector3 location;
        public string displayMessage;
        public string displayMessageTerm;
        /// <summary>
        /// Defaults to -1 in the constructor. When a quest has several checkpoints, UpdateEntry
        /// uses it to pick which one to replace.
        /// </summary>
        public int questBranchingID;

        public QuestCheckpointInfo(Vector3 locationValue, string displayMessageValue, string displayMessageTermValue, int questBranchingIDValue = -1)
        {
            location = locationValue;
            displayMessage = displayMessageValue;
            displayMessageTerm = displayMessageTermValue;
            questBranchingID = questBranchingIDValue;
        }
    }

    public QuestCheckpointDict questCheckpointTable = new QuestCheckpointDict();

    void Awake()
    {
        questCheckpointTable.Clear();
    }

    void OnDisable()
    {
        questCheckpointTable.Clear();
    }


    public void UpdateEntry(QuestData questData, QuestCheckpointInfo info)
    {
        //skip completed quest
        if (ValidateCompletedQuest(questData))
            return;

        if (questCheckpointTable.TryGetValue(questData, out var checkpointList))
        {
            // A single checkpoint is replaced whatever its branching ID; with several, only the
            // one with a matching ID is replaced. Example: with IDs 1 and 2 stored, info with ID 2
            // overwrites the second, and ID 3 changes nothing. An empty list also stays unchanged.
            if (checkpointList.Count == 1)
            {
                checkpointList[0] = info;
            }
            else if (checkpointList.Count > 1)
            {
                var infoIndex = checkpointList.FindIndex((item) => item.questBranchingID == info.questBranchingID);
                if (infoIndex >= 0 && infoIndex < checkpointList.Count)
                    checkpointList[infoIndex] = info;
            }
        }
        else
        {
            // UpdateEntry never grows an existing list, so the lists it creates hold exactly one
            // checkpoint.
            var newCheckpointList = new List<QuestCheckpointInfo>();
            newCheckpointList.Add(info);
            questCheckpointTable.Add(questData, newCheckpointList);
        }
    }

    /// <summary>
    /// Returns true when the quest's completion key is saved, and removes the quest's checkpoints
    /// as a side effect.
    /// </summary>
    public bool ValidateCompletedQuest(QuestData questData)
    {
        if (SaveGameKeyData.currSaveFileInstance.ContainsKey(questData.questCompleteKey))
        {
            RemoveEntryFromQuestCheckpointTable(questData);
            return true;
        }
        return false;
    }


    public void RemoveEntryFromQuestCheckpointTable(QuestData questData)
    {
        if (questCheckpointTable.ContainsKey(questData))
        {
            questCheckpointTable.Remove(questData);
        }
    }
}

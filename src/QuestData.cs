using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using ProjectStar.Localization;

public class QuestData : ScriptableObject, ILocalizableData
{
    [SerializeField] string guid = "";
    /// <summary>
    /// Note that KeyData may be a Unity object, in which case == also treats a destroyed reference
    /// as null.
    /// </summary>
    private bool QuestCompleteKeyIsNull()
    {
        return questCompleteKey == null; // Return true if the key is null
    }
    public string Guid { get { return guid; } } // Expose the GUID

    public List<KeyData> prerequisites;
    [Tooltip("Automatically start the quest as soon as the prerequisites are fulfilled. If false, will only start upon scene reload.")]
    public bool autoStart = true;
    public string questName; //quest name for top left GUI display 
    public bool isMainQuest;//main quest have a different top left GUI design from NPC quests
    [Tooltip("A multi-instance quest refers to a quest that has multiple concurrent instances, and should be all completed at once if one of them completes. See the save parrot tutorial quest for an example.")]
    public bool isMultiInstanceQuest;
    public int goldReward;
    public int expReward;
    [Tooltip("If checked, quest progress will not be saved upon scene change, and so has to be completed straight away. Don't use this in any overworld quest unless you specifically don't want it to be saved.")]
    public bool noSave;
    public KeyData questCompleteKey;
    [Tooltip("If checked, quest's name will be added to localization pipeline.")]
    public bool isLocalizeQuestName;
    public string questNameTerm;

    /// <summary>
    /// Checks if the current save file contains all the prerequisites
    /// </summary>
    public bool PrerequisitesCleared()
    {
        var saveDataInstance = SaveGameKeyData.currSaveFileInstance;
        foreach (var prereq in prerequisites)
        {
            if (!saveDataInstance.ContainsKey(prereq))
                return false;
        }

        return true;
    }
}

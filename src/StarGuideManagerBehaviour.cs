/*
 * Publishes itself as the game context's StarGuideManager while enabled and picks the current
 * guide target from priorityList. Entries are checked in list order, and the first one none of
 * whose key groups is fully present in the save is chosen, with the last entry as the fallback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StarGuideManagerBehaviour : MonoBehaviour
{
    [Serializable]
    public class StarGuideTargetDataWrapper
    {
        bool listIsEmpty => data == null || data.keyRequisites == null || data.keyRequisites.Count == 0;
        public int priority;
        public string description;
        public StarGuideTargetData data;
    }

    public List<StarGuideTargetDataWrapper> priorityList;

    private void OnEnable()
    {
        Contexts.sharedInstance.game.ReplaceStarGuideManager(this);
    }

    private void OnDisable()
    {
        Contexts.sharedInstance.game.RemoveStarGuideManager();
    }


    /// <summary>
    /// Returns null for an empty list, and an entry with no key groups is chosen at once. Example:
    /// if entry A has group {k1}, entry B has {k2} and the save holds only k1, A is skipped and B
    /// is returned.
    /// </summary>
    public StarGuideTargetData GetCurrentTargetDataWithoutCache()
    {
        if (priorityList.Count == 0)
        {
            return null;
        }

        SaveGameKeyData currSaveFile = SaveGameKeyData.currSaveFileInstance;
        foreach (var item in priorityList)
        {
            bool requisiteKeysMissing = false;
            foreach (var keyRequisiteGroup in item.data.keyRequisites)
            {
                bool currKeyGroupAllAvailable = true;
                foreach (var keyRequisite in keyRequisiteGroup.keyGroup)
                {
                    if (!currSaveFile.ContainsKey(keyRequisite))
                    {
                        currKeyGroupAllAvailable = false;
                        break;
                    }
                }

                if (currKeyGroupAllAvailable)
                {
                    // A single fully present group is enough to skip this entry.
                    requisiteKeysMissing = true;
                }
            }

            if (!requisiteKeysMissing)
            {
                return item.data;
            }
        }
        return priorityList[priorityList.Count - 1].data;
    }
    
    /// <summary>
    /// Numbers entries from the top down: with three entries they get 3, 2 and 1.
    /// </summary>
    private void UpdateDisplayedPriorities()
    {
        for(int i = 0; i < priorityList.Count; i++)
        {
            priorityList[i].priority = priorityList.Count - i;
        }
    }
}

/*
 * Ordered list of quest log entries that is read back to front, so the last listed entry is
 * yielded first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class QuestLogDataPriorityTable : ScriptableObject
{
    public List<QuestLogData> questLogDataPriorityTableContent = new List<QuestLogData>();

    public IEnumerable<QuestLogData> GetPrioritizedEntries()
    {
        // Example: [A, B, C] yields C, B, A; an empty list yields nothing.
        for (int i = questLogDataPriorityTableContent.Count - 1; i >= 0; i--)
        {
            yield return questLogDataPriorityTableContent[i];
        }
    }
}

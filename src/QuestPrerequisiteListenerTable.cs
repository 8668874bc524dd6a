/*
 * Tracks, per quest, the callbacks registered on key events for its prerequisites, so they can be
 * detached later. ClearListener and ClearAllListeners unsubscribe each stored callback with
 * RemoveOnce before dropping the table entries. The table is runtime-only and is emptied on Awake.
 */
using DG.Tweening.Core.Easing;
using Sigtrap.Relays;
using System.Collections.Generic;
using UnityEngine;

public class QuestPrerequisiteListenerTable : AddressableSingletonScriptableObject<QuestPrerequisiteListenerTable>
{
    [System.Serializable]
    public class KeyListenerDict : UnitySerializedDictionary<QuestData, Dictionary<KeyData, System.Action>>
    {
    }

    [System.NonSerialized] 
    public KeyListenerDict listenerTable = new KeyListenerDict();

    private void Awake()
    {
        listenerTable.Clear();
    }

    public void ClearListener(QuestData quest)
    {
        if(!listenerTable.TryGetValue(quest, out var keyTable))
        {
            return;
        }

        //remove listeners
        foreach (var item in keyTable)
        {
            Relays.keyEvents.GetKeyEvent(item.Key).RemoveOnce(item.Value);
        }
        //remove table
        keyTable.Clear();
        listenerTable.Remove(quest);
    }

    /// <summary>
    /// Drops only the stored callback for one prerequisite and makes no relay call. An unknown
    /// quest or prerequisite does nothing.
    /// </summary>
    public void ClearListener(QuestData quest, KeyData prereq)
    {
        if (!listenerTable.TryGetValue(quest, out var keyTable))
        {
            return;
        }

        //remove listeners
        keyTable.Remove(prereq);
    }

    public void ClearAllListeners()
    {
        foreach (var item in listenerTable)
        {
            // Unsubscribes every stored callback before clearing, so no key event keeps a listener
            // tracked here.
            foreach(var item2 in item.Value)
            {
                Relays.keyEvents.GetKeyEvent(item2.Key).RemoveOnce(item2.Value);
            }
        }
        listenerTable.Clear();
    }
}

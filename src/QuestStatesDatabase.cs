/*
 * Keeps, for each quest, the set of state names seen on its PlayMaker FSM, plus fallbacks for
 * states that later vanish. PopulateQuestStates scans the open scene and adds every FSM state name
 * to its quest's set; it never removes names. CheckMissingQuestStates compares the recorded names
 * with each FSM's current states. For every recorded name that is gone and has no fallback, it
 * logs an error and adds a default fallback that restarts the whole quest. Checking expects every
 * quest in the scene to have an entry already, which populating provides.
 */
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;

public class QuestStatesDatabase : AddressableSingletonScriptableObject<QuestStatesDatabase>
{
    [System.Serializable]
    public class QuestStateHashSet : SerializableHashSet<string> { }

    [System.Serializable]
    public class QuestDataDictionary : UnitySerializedDictionary<QuestData, QuestStateHashSet> { }

    /// <summary>
    /// The sets only grow, so a renamed state stays listed under its old name until removed by
    /// hand.
    /// </summary>
    public QuestDataDictionary allQuestStates;

    void PopulateQuestStates()
    {
        Debug.Log("Populating quest states from scene...");
        
        var questBehaviours = FindObjectsOfType(typeof(QuestBehaviour)).Cast<QuestBehaviour>().ToList();
        int numAdded = 0;
        foreach (var q in questBehaviours)
        {
            var fsm = q.GetComponent<PlayMakerFSM>();
            foreach (var state in fsm.FsmStates)
            {
                // The entry is created inside the state loop, so a quest whose FSM has no states
                // gets no entry and is not counted.
                if (!allQuestStates.ContainsKey(q.questData))
                {
                    allQuestStates.Add(q.questData, new QuestStateHashSet());
                    // numAdded counts newly added quests, not newly added state names.
                    numAdded++;
                }
                allQuestStates[q.questData].Add(state.Name);
            }
        }

        Debug.Log($"Done populating quest states. {numAdded} new quests have been added to the quest states master list.");
    }

    [System.Serializable]
    public class QuestStateFallbackDictionary : UnitySerializedDictionary<string, QuestFallbackInfo> { }
    
    [System.Serializable]
    public class QuestDataFallbackDictionary : UnitySerializedDictionary<QuestData, QuestStateFallbackDictionary> { }
    
    [System.Serializable]
    public class QuestFallbackInfo
    {
        public bool restartEntireQuest;
        public string fallbackStateName;
    }

    public QuestDataFallbackDictionary questFallback;
    
    void CheckMissingQuestStates()
    {
        Debug.Log("Checking for missing quest states in scene...");
        
        var questBehaviours = FindObjectsOfType(typeof(QuestBehaviour)).Cast<QuestBehaviour>().ToList();
        Dictionary<QuestData, PlayMakerFSM> questFSMs = new();
        int numIssues = 0;
        foreach (var q in questBehaviours)
        {
            var fsm = q.GetComponent<PlayMakerFSM>();
            // Add throws if two behaviours in the scene share the same questData.
            questFSMs.Add(q.questData, fsm);
        }

        foreach (var pair in questFSMs)
        {
            // Indexing throws if this quest was never populated.
            var questStates = allQuestStates[pair.Key];
            var stateNames = pair.Value.FsmStates.Select(state => state.Name).ToHashSet();
            foreach (var state in questStates)
            {
                if (!stateNames.Contains(state))
                {
                    // A fallback counts as found only when both the quest's dictionary and the
                    // state's entry exist. If the quest has no dictionary, stateFallbacks comes
                    // back null, which the block below handles.
                    if (!questFallback.TryGetValue(pair.Key, out var stateFallbacks) ||
                        !stateFallbacks.TryGetValue(state, out var fallbackInfo)) // state-specific fallback
                    {
                        Debug.LogError($"Could not find state {state} for quest {pair.Key.questName}; Fallback also not found. Creating default fallback. Remember to edit the value as desired.");
                        if (stateFallbacks == null)
                        {
                            stateFallbacks = new QuestStateFallbackDictionary();
                            questFallback[pair.Key] = stateFallbacks;
                        }
                        // fallbackStateName stays null, so this default restarts the quest until
                        // someone edits it.
                        var info = new QuestFallbackInfo
                        {
                            restartEntireQuest = true
                        };
                        stateFallbacks.Add(state, info);
                        // Only newly created fallbacks are counted; a missing state that already
                        // has a fallback is passed over silently.
                        numIssues++;
                    }
                }
            }
        }

        Debug.Log($"Done checking for missing quest states in scene. Found {numIssues} issues.");
    }
}

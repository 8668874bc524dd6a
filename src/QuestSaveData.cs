/*
 * Serializable snapshot of one quest's state machine: the current state name, the states recorded
 * so far, and whether the quest is completed.
 */
using System.Collections.Generic;

[System.Serializable]
public class QuestSaveData
{
    public QuestSaveData(string fsmState, List<string> stateHistory, bool questComplete = false)
    {
        currentFsmState = fsmState;
        
        // The history is copied into a new list, so later changes to the caller's list leave this
        // snapshot unchanged; a null history leaves the field null.
        if (stateHistory != null)
            fsmStateHistory = new List<string>(stateHistory);

        completed = questComplete;
    }
    
    public bool completed;
    public List<string> fsmStateHistory;
    public string currentFsmState;
}

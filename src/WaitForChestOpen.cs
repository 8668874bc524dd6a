/*
 * Waits until every listed chest ID is opened. Chests already recorded in the save file count at
 * once, and for the others a one-time handler is added to that chest's relay event. Each hit
 * raises a shared counter, and when the counter reaches the list length the action finishes and
 * updates the FSM in the same frame. OnDisabled removes the handlers for chests still not in the
 * save file.
 */
using System;
using HutongGames.PlayMaker;
using Entitas.Unity;
using ProjectStar;
using Sigtrap.Relays;

[ActionCategory("Custom - Quests")]
public class WaitForChestOpen : FsmStateAction, IActionOnDisable
{
    [ArrayEditor(typeof(ChestID))]
    public FsmArray keys;
    int count = 0;

    public override void OnEnter()
    {
        // The counter is reset on each entry, so a re-entered state counts from zero.
        count = 0;
        for (int i = 0; i < keys.Length; i++)
        {
            var key = keys.Get(i) as ChestID;
            if (!SaveGameChestID.currSaveFileInstance.ContainsKey(key))
            {
                Relays.chestEvents.GetChestIDEvent(key).AddOnce(Increment);
            }
            else
            {
                Increment();
            }
        }
    }
    
    public override string ErrorCheck()
    {
        if (keys == null || keys.Length == 0)
        {
            return "\"Keys\" array is currently empty!";
        }

        for (int i = 0; i < keys.Length; i++)
        {
            if (keys.Get(i) == null)
            {
                return $"Index {i} of keys array is null!";
            }
        }
        return "";
    }
    
    void Increment()
    {
        // Example: with three chests, one of them already open, count is 1 after enter and the
        // action finishes on the second relay event. An empty list never calls Increment, so it
        // never finishes; ErrorCheck reports that case.
        if (++count >= keys.Length)
        {
            OnComplete();
        }
    }

    void OnComplete()
    {
        Finish();
        // The FSM is updated this frame, so the transition is not delayed until the next update.
        PlayMakerUtils.UpdateFsmThisFrame(Fsm);
    }

    public void OnDisabled()
    {
        for (int i = 0; i < keys.Length; i++)
        {
            var key = keys.Get(i) as ChestID;
            // Only chests still missing from the save file had a handler added, so only those are
            // unsubscribed.
            if (!SaveGameChestID.currSaveFileInstance.ContainsKey(key))
            {
                Relays.chestEvents.GetChestIDEvent(key).RemoveOnce(Increment);
            }
        }
    }
}

/*
 * Waits until every listed KeyData is acquired. Keys already in the save file count at once, and
 * for the others a one-time handler is added to that key's relay event. Each hit raises a shared
 * counter, and when the counter reaches the list length the action finishes and updates the FSM in
 * the same frame. OnDisabled removes the handlers for keys still not in the save file.
 */
using System;
using HutongGames.PlayMaker;
using Entitas.Unity;
using ProjectStar;
using Sigtrap.Relays;

[ActionCategory("Custom - Quests")]
public class WaitForKeyAcquired : FsmStateAction, IActionOnDisable
{
    [ArrayEditor(typeof(KeyData))]
    public FsmArray keys;
    int count = 0;

    public override void OnEnter()
    {
        // The counter is reset on each entry, so a re-entered state counts from zero.
        count = 0;
        for (int i = 0; i < keys.Length; i++)
        {
            var key = keys.Get(i) as KeyData;
            if (!SaveGameKeyData.currSaveFileInstance.ContainsKey(key))
            {
                Relays.keyEvents.GetKeyEvent(key).AddOnce(Increment);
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
        // Example: with three keys, two of them already owned, count is 2 after enter and the
        // action finishes on the next relay event. An empty list never calls Increment, so it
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
            var key = keys.Get(i) as KeyData;
            // Only keys still missing from the save file had a handler added, so only those are
            // unsubscribed.
            if (!SaveGameKeyData.currSaveFileInstance.ContainsKey(key))
            {
                Relays.keyEvents.GetKeyEvent(key).RemoveOnce(Increment);
            }
        }
    }
}

/*
 * PlayMaker action that registers a game object in the RuntimeLookupTable under objKey, so that
 * GetRuntimeObject and other lookups can retrieve it later.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Getters")]
public class StoreRuntimeObject : FsmStateAction
{
    public FsmGameObject objToStore;
    public FsmString objKey;

    public override void OnEnter()
    {
        StoreObj();
        Finish();
    }
    
    public void OnFastForward(QuestBehaviour quest)
    {
        StoreObj();
    }

    /// <summary>
    /// Editor check that flags a missing or empty key before the action runs.
    /// </summary>
    public override string ErrorCheck()
    {
        if (objKey == null || string.IsNullOrEmpty(objKey.Value))
        {
            return "objKey cannot be null or empty!";
        }

        return "";
    }

    private void StoreObj()
    {
        // A null object is logged as an error and not added, leaving the table unchanged.
        if (objToStore.Value == null)
        {
            Debug.LogError("StoreRuntimeObject FSM Action is trying to store a gameobject that's null!");
            return;
        }
        
        RuntimeLookupTable.Instance.Add(objKey.Value, objToStore.Value);
    }
}

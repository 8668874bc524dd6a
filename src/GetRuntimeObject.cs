/*
 * PlayMaker action that fetches a game object from the RuntimeLookupTable by a string key into
 * storeResult, on entry or fast-forward; StoreRuntimeObject registers objects under such keys.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Getters")]
public class GetRuntimeObject : FsmStateAction, IActionFastForwardable
{
    
    public FsmString objKey;
    
    [UIHint(UIHint.Variable)]
    public FsmGameObject storeResult;
    
    public override void OnEnter()
    {
        GetObj();
        Finish();
    }

    public void OnFastForward(QuestBehaviour quest)
    {
        GetObj();
    }
    
    /// <summary>
    /// Editor check that flags a missing or empty key before the action runs.
    /// </summary>
    public override string ErrorCheck()
    {
        if (objKey == null || string.IsNullOrEmpty(objKey.Value))
        {
            return "objKey is null or empty!";
        }

        return "";
    }
    
    private void GetObj()
    {
        storeResult.Value = RuntimeLookupTable.Instance.Get(objKey.Value);
    }
}

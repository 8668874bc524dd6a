/*
 * PlayMaker action that looks up the spirit object in the RuntimeLookupTable by its constant key
 * and writes it to storeResult, on state entry and on quest fast-forward.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Getters")]
public class GetSpiritObject : FsmStateAction, IActionFastForwardable
{
    [UIHint(UIHint.Variable)] 
    public FsmGameObject storeResult;

    public override void OnEnter()
    {
        GetSpirit();
        Finish();
    }

    public void OnFastForward(QuestBehaviour quest)
    {
        GetSpirit();
    }
    
    private void GetSpirit()
    {
        storeResult.Value = RuntimeLookupTable.Instance.Get(RuntimeLookupTable.Constants.spirit);
    }
}

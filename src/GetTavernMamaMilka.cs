/*
 * PlayMaker action that looks up the mamaMilka entry in the RuntimeLookupTable by its constant key
 * and writes it to storeResult, on state entry and on quest fast-forward.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Getters")]
public class GetTavernMamaMilka : FsmStateAction, IActionFastForwardable
{
    [UIHint(UIHint.Variable)] 
    public FsmGameObject storeResult;

    public override void OnEnter()
    {
        GetMamaMilka();
        Finish();
    }

    public void OnFastForward(QuestBehaviour quest)
    {
        GetMamaMilka();
    }
    
    private void GetMamaMilka()
    {
        storeResult.Value = RuntimeLookupTable.Instance.Get(RuntimeLookupTable.Constants.mamaMilka);
    }
}

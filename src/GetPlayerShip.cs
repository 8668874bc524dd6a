/*
 * PlayMaker action that looks up the player ship in the RuntimeLookupTable by its constant key and
 * writes it to storeResult, on state entry and on quest fast-forward.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Getters")]
public class GetPlayerShip : FsmStateAction, IActionFastForwardable
{
    [UIHint(UIHint.Variable)] 
    public FsmGameObject storeResult;

    public override void OnEnter()
    {
        GetShip();
        Finish();
    }

    public void OnFastForward(QuestBehaviour quest)
    {
        GetShip();
    }
    
    private void GetShip()
    {
        storeResult.Value = RuntimeLookupTable.Instance.Get(RuntimeLookupTable.Constants.playerShip);
    }
}

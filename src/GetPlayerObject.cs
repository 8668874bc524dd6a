/*
 * PlayMaker action that reads player objects from the RuntimeLookupTable on entry or fast-forward.
 * Depending on storeBothPlayers, it stores the first player in a single variable or both players
 * in an array.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Getters")]
public class GetPlayerObject : FsmStateAction, IActionFastForwardable
{
    [UIHint(UIHint.Variable)]
    [HideIf("IsStoreList")]
    public FsmGameObject storeResult;

    public bool storeBothPlayers = false;
    
    [ArrayEditor(VariableType.GameObject)]
    [HideIf("IsStoreSingleUnit")]
    [UIHint(UIHint.Variable)]
    public FsmArray storeResults;

    /// <summary>
    /// The HideIf attributes call this so the inspector shows storeResults only when
    /// storeBothPlayers is set, and shows storeResult only when it is not.
    /// </summary>
    public bool IsStoreList()
    {
        return storeBothPlayers;
    }

    public bool IsStoreSingleUnit()
    {
        return !IsStoreList();
    }

    public override void OnEnter()
    {
        GetPlayer();
        Finish();
    }

    public void OnFastForward(QuestBehaviour quest)
    {
        GetPlayer();
    }

    private void GetPlayer()
    {
        if (IsStoreSingleUnit())
        {
            storeResult.Value = RuntimeLookupTable.Instance.Get(RuntimeLookupTable.Constants.player);
        }
        //use list
        else
        {
            GameObject player2 = RuntimeLookupTable.Instance.Get(RuntimeLookupTable.Constants.player2);
            bool includePlayer2 = player2 != null;
            // Player 2 is optional: with no entry the array is resized to 1, otherwise to 2 with
            // player 2 in slot 1.
            int playerCount = includePlayer2 ? 2 : 1;

            storeResults.Resize(playerCount);
            storeResults.Set(0, RuntimeLookupTable.Instance.Get(RuntimeLookupTable.Constants.player));

            if (includePlayer2)
                storeResults.Set(1, player2);
        }
    }
}

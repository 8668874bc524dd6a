/*
 * PlayMaker action that collects the game objects of the player entities with ids 0 and 1 into an
 * FsmArray, both on state entry and when a quest fast-forwards past it.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Getters")]
public class GetAllPlayers : FsmStateAction, IActionFastForwardable
{
    [ArrayEditor(VariableType.GameObject)] 
    [UIHint(UIHint.Variable)]
    public FsmArray storeResults;

    public override void OnEnter()
    {
        GetPlayers();
        Finish();
    }

    public void OnFastForward(QuestBehaviour quest)
    {
        GetPlayers();
    }

    private void GetPlayers()
    {
        GameEntity player1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        GameEntity player2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

        // The array always starts with player 0 and grows to two slots only when an entity with
        // player id 1 exists, so a one-player game gives length 1.
        int len = 1;
        if (player2 != null)
            len++;

        storeResults.Resize(len);
        storeResults.Set(0, player1.transform.value.gameObject);
        if (player2 != null)
            storeResults.Set(1, player2.transform.value.gameObject);
    }
}

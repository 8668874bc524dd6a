/*
 * Heals each existing player, looked up by player ids 0 and 1, to max through the rest handler
 * with both extra flags false, skipping a missing player, then finishes at once.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

/// <summary>
/// Restore all player's health and mana to max.
/// </summary>
[ActionCategory("Custom - Player")]
public class PlayerRestoreHealthAndMana : FsmStateAction
{
	public override void OnEnter()
	{
		GameEntity player1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		GameEntity player2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

		if (player1 != null)
		{
			RestTriggeredEventHandler.HealPlayerToMax(player1, Contexts.sharedInstance.game, false, false);
		}

		if (player2 != null)
		{
			RestTriggeredEventHandler.HealPlayerToMax(player2, Contexts.sharedInstance.game, false, false);
		}

		Finish();
	}
}

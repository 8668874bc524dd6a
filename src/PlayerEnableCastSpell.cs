/*
 * Clears the spell-cast block flag on the game context when the state is entered and again when
 * the quest is fast-forwarded, reversing the matching disable action.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

/// <summary>
/// Enables the cast spell ability for player
/// </summary>
[ActionCategory("Custom - Player")]
public class PlayerEnableCastSpell : FsmStateAction, IActionFastForwardable
{
	public override void OnEnter()
	{
		EnableCastSpell();
		
		Finish();
	}

	public void OnFastForward(QuestBehaviour quest)
	{
		EnableCastSpell();
	}
	
	private void EnableCastSpell()
	{
		Contexts.sharedInstance.game.isSpellCastBlocked = false;
	}
}

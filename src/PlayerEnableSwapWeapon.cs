/*
 * Clears the swap-weapon block flag on the game context when the state is entered and again when
 * the quest is fast-forwarded, with no New Game Plus or development check.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

/// <summary>
/// Enable the player's ability to swap weapons
/// </summary>
[ActionCategory("Custom - Player")]
public class PlayerEnableSwapWeapon : FsmStateAction, IActionFastForwardable
{
	public override void OnEnter()
	{
		EnableSwapWeapon();

		Finish();
	}

	public void OnFastForward(QuestBehaviour quest)
	{
		EnableSwapWeapon();
	}

	private void EnableSwapWeapon()
	{
		var players = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
		
		Contexts.sharedInstance.game.isSwapWeaponBlocked = false;
	}
}

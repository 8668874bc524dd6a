/*
 * Blocks weapon swapping through a game-context flag on state entry and on quest fast-forward.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

/// <summary>
/// Disable the player's ability to swap weapons
/// </summary>
[ActionCategory("Custom - Player")]
public class PlayerDisableSwapWeapon : FsmStateAction, IActionFastForwardable
{
	public override void OnEnter()
	{
		DisableSwapWeapon();

		Finish();
	}

	public void OnFastForward(QuestBehaviour quest)
	{
		DisableSwapWeapon();
	}
	
	private void DisableSwapWeapon()
	{
		// Nothing is blocked when the development config ignores tutorial input disables, or on
		// New Game Plus.
		if (AddressableSingletonScriptableObject<GameConfig>.Instance.development.IgnoreTutorialInputDisables)
		{
			return;
		}
		
		if (GameplayHelper.IsNewGamePlus())
		{
			return;
		}
		
		Contexts.sharedInstance.game.isSwapWeaponBlocked = true;
	}
}

/*
 * Blocks all player interaction by setting a game-context flag on state entry and again on quest
 * fast-forward, with no development-config bypass.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

/// <summary>
/// Disables player interactions
/// </summary>
[ActionCategory("Custom - Player")]
public class PlayerDisableInteract : FsmStateAction, IActionFastForwardable
{
	public override void OnEnter()
	{
		DisableInteract();
		
		Finish();
	}

	public void OnFastForward(QuestBehaviour quest)
	{
		DisableInteract();
	}
	
	private void DisableInteract()
	{
		Contexts.sharedInstance.game.isGlobalInteractBlocked = true;
	}
}

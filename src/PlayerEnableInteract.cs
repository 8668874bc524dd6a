/*
 * Clears the global interact block flag on state entry and again on quest fast-forward, reversing
 * the flag set by the matching disable action.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

/// <summary>
/// Enable player interact input
/// </summary>
[ActionCategory("Custom - Player")]
public class PlayerEnableInteract : FsmStateAction, IActionFastForwardable
{
	public override void OnEnter()
	{
		EnableInteract();
		
		Finish();
	}

	public void OnFastForward(QuestBehaviour quest)
	{
		EnableInteract();
	}

	private void EnableInteract()
	{
		Contexts.sharedInstance.game.isGlobalInteractBlocked = false;
	}
}

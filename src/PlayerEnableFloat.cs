using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

/// <summary>
/// Enable the player ability to use food hovercraft
/// </summary>
[ActionCategory("Custom - Player")]
public class PlayerEnableFloat : FsmStateAction, IActionFastForwardable
{
	public override void OnEnter()
	{
		EnableFloat();
		
		Finish();
	}

	public void OnFastForward(QuestBehaviour quest)
	{
		EnableFloat();
	}
	
	private void EnableFloat()
	{
		// Clears the block unconditionally, without the config check the disable action makes.
		Contexts.sharedInstance.game.isFloatBlocked = false;
	}
}

using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

/// <summary>
/// Disable the skill for the player to create a food float
/// </summary>
[ActionCategory("Custom - Player")]
public class PlayerDisableFloat : FsmStateAction, IActionFastForwardable
{
	public override void OnEnter()
	{
		DisableFloat();

		Finish();
	}

	public void OnFastForward(QuestBehaviour quest)
	{
		DisableFloat();
	}
	
	private void DisableFloat()
	{
		// The config flag skips the block; unlike spell and weapon swap, NG+ does not exempt this
		// one.
		if (AddressableSingletonScriptableObject<GameConfig>.Instance.development.IgnoreTutorialInputDisables)
		{
			return;
		}
		
		Contexts.sharedInstance.game.isFloatBlocked = true;
	}
}

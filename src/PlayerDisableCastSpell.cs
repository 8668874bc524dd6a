/*
 * Blocks spell casting through a game-context flag, both when the state is entered and when the
 * quest is fast-forwarded.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

/// <summary>
/// Disable the use of spells for the player
/// </summary>
[ActionCategory("Custom - Player")]
public class PlayerDisableCastSpell : FsmStateAction, IActionFastForwardable
{
	public override void OnEnter()
	{
		DisableCastSpell();

		Finish();
	}

	public void OnFastForward(QuestBehaviour quest)
	{
		DisableCastSpell();
	}
	
	private void DisableCastSpell()
	{
		// The block is skipped when the development config ignores tutorial input disables, on New
		// Game Plus, or when the PurreMagic flag is set.
		if (AddressableSingletonScriptableObject<GameConfig>.Instance.development.IgnoreTutorialInputDisables)
		{
			return;
		}
		
		if (GameplayHelper.IsNewGamePlus())
		{
			return;
		}

		if (GameplayHelper.HasMewGameFlag(MewGameFlags.PurreMagic))
		{
			return;
		}
		
		Contexts.sharedInstance.game.isSpellCastBlocked = true;
	}
}

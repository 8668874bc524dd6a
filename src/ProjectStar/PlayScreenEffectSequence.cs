/*
 * Plays the assigned screen effect sequence by name while the UI input state is pushed. The
 * sequence's completion callback pops that state and finishes the action.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace ProjectStar
{
	[ActionCategory("Custom - Effects")]
	public class PlayScreenEffectSequence : FsmStateAction
	{
		public ScreenEffectPlayer effectSequence;

		public override void OnEnter()
		{
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
			Contexts.sharedInstance.game.CreateScreenEffectPlayerEntity(effectSequence.name, () =>
			{
				Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
				Finish();
				PlayMakerUtils.UpdateFsmThisFrame(Fsm);
			});
		}
	}
}

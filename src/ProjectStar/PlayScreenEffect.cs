/*
 * Plays the assigned screen effect by name while the UI input state is pushed. The effect's
 * completion callback pops that state and finishes the action.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace ProjectStar
{
	[ActionCategory("Custom - Effects")]
	public class PlayScreenEffect : FsmStateAction
	{
		public ScreenEffectBase effect;

		public override void OnEnter()
		{
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
			Contexts.sharedInstance.game.CreateScreenEffectEntity(effect.name, () =>
			{
				Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
				Finish();
				// Refreshes the FSM this frame so the next state starts without waiting for
				// another update.
				PlayMakerUtils.UpdateFsmThisFrame(Fsm);
			}); 
		}
	}
}

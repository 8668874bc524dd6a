/*
 * Fades the screen overlay to black over duration seconds and finishes when the fade completes.
 * Like AddDialogueFocus, it waits in OnUpdate while another GameObject owns the cutscene, then
 * claims ownership unless dontRaiseCutsceneFlag is set.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace ProjectStar
{
	[ActionCategory("Custom - Effects")]
	[Note("[ This is by default a WAIT action ]")]
	public class FadeScreenToBlack : FsmStateAction
	{
		public float duration = 0.5f;

		public bool dontRaiseCutsceneFlag;

		/// <summary>
		/// True while another GameObject owns the cutscene; OnUpdate retries the fade each frame
		/// until it is free.
		/// </summary>
		private bool waiting = false;

		public override void OnEnter()
		{
			PlayMakerUtils.UpdateFsmUpdateStatus(Fsm, true);

			base.OnEnter();
			GameObject owner = Contexts.sharedInstance.game.cutsceneOwner.value;
			if (owner == null || owner == Fsm.GameObject)
			{
				waiting = false;
				FadeToBlack();
			}
			else
			{
				waiting = true;
			}
		}

		public override void OnUpdate()
		{
			base.OnUpdate();
			if (!waiting)
			{
				return;
			}
			if (Contexts.sharedInstance.game.cutsceneOwner.value == null || Contexts.sharedInstance.game.cutsceneOwner.value == Fsm.GameObject)
			{
				FadeToBlack();
				waiting = false;
			}
		}

		public override void OnExit()
		{
			PlayMakerUtils.UpdateFsmUpdateStatus(Fsm, false);
			PlayMakerUtils.UpdateFsmThisFrame(Fsm);
		}

		private void FadeToBlack()
		{
			if (!dontRaiseCutsceneFlag)
			{
				Contexts.sharedInstance.game.isInCutscene = true;
				Contexts.sharedInstance.game.cutsceneOwner.value = Fsm.GameObject;
			}

			// Set rather than Push, so this action has no matching Pop.
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);
			ScreenEffectCanvasBehaviour comp;
			Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.TryGetComponent(out comp);
			if (comp)
			{
				// Finish is the fade's completion callback, so the action ends when the overlay
				// reaches full opacity (0 to 1).
				comp.FadeOverlay(Color.black, duration, 0f, 1f, Finish);
			}
		}
	}
}

/*
 * Fades the screen overlay to white over duration seconds and finishes when the fade completes. It
 * can also play the configured transition sound. Cutscene ownership works as in FadeScreenToBlack:
 * OnUpdate polls while another GameObject owns it, and the action claims it unless
 * dontRaiseCutsceneFlag is set.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace ProjectStar
{
	[ActionCategory("Custom - Effects")]
	[Note("[ This is by default a WAIT action ]")]
	public class FadeScreenToWhite : FsmStateAction
	{
		public float duration = 0.5f;

		public bool dontRaiseCutsceneFlag;

		private bool waiting = false;

		/// <summary>
		/// Plays the configured fadeToWhiteTransition sound, but only when the canvas fade actually
		/// starts.
		/// </summary>
		public bool playAudio;

		public override void OnEnter()
		{
			PlayMakerUtils.UpdateFsmUpdateStatus(Fsm, true);

			base.OnEnter();
			GameObject owner = Contexts.sharedInstance.game.cutsceneOwner.value;
			if (owner == null || owner == Fsm.GameObject)
			{
				waiting = false;
				FadeToWhite();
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
				FadeToWhite();
				waiting = false;
			}
		}

		public override void OnExit()
		{
			PlayMakerUtils.UpdateFsmUpdateStatus(Fsm, false);
			PlayMakerUtils.UpdateFsmThisFrame(Fsm);
		}

		private void FadeToWhite()
		{
			if (!dontRaiseCutsceneFlag)
			{
				Contexts.sharedInstance.game.isInCutscene = true;
				Contexts.sharedInstance.game.cutsceneOwner.value = Fsm.GameObject;
			}
			// Finish is passed as the completion callback, so the action ends when the overlay
			// reaches full white.
			DoFadeToWhite(duration, Finish);
		}

		private void DoFadeToWhite(float duration, System.Action completeCallback = null)
		{
			// Set rather than Push, so this action has no matching Pop.
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);
			ScreenEffectCanvasBehaviour comp;
			Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.TryGetComponent(out comp);
			if (comp)
			{
				comp.FadeOverlay(Color.white, duration, 0f, 1f, completeCallback);
				if (playAudio)
				{
					Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.fadeToWhiteTransition);
				}
			}
		}
	}
}

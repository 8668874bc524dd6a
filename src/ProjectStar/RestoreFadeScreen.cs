/*
 * Restores the fade overlay over duration seconds and finishes from the restore's completion
 * callback. The action finishes only there, so it waits for the restore.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace ProjectStar
{
	[ActionCategory("Custom - Effects")]
	[Note("[ This is by default a WAIT action ]")]
	public class RestoreFadeScreen : FsmStateAction
	{
		public float duration = 0.5f;

		public override void OnEnter()
		{
			ScreenEffectCanvasBehaviour comp;
			Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.TryGetComponent(out comp);
			if (comp)
			{
				// OnComplete runs only if the canvas has a ScreenEffectCanvasBehaviour.
				comp.RestoreFadeOverlay(duration, OnComplete);
			}
		}

		private void OnComplete()
		{
			PlayMakerUtils.UpdateFsmThisFrame(Fsm);
			Finish();
		}
	}
}

/*
 * Plays the start-game sequence. It poses the player at the end of the die animation, blocks input
 * and lifts the virtual camera 4 units, then pans it back down. After the pan it triggers the wake
 * animation and waits 1.5 seconds. Then it restores input and the camera follow, and finishes.
 */
using DG.Tweening;
using HutongGames.PlayMaker;
using UnityEngine;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

namespace ProjectStar
{
	[ActionCategory("Custom - Effects")]
	[Tooltip("Plays the \"Start Game\" effect sequence.")]
	public class StartGameEffect : FsmStateAction
	{
		public ScreenEffectBase fadeInEffect;

		[Tooltip("Duration of the downwards camera pan.")]
		public FsmFloat cameraPanDuration;

		public override void OnEnter()
		{
			GameObject player = AddressableSingletonScriptableObject<RuntimeLookupTable>.Instance.Get(RuntimeLookupTable.Constants.player);

			Animator playerAnimator = player.GetComponentInChildren<Animator>();
			if (playerAnimator != null)
			{
				// A normalized time of 1.0 starts the die state at its last frame, so the player
				// appears already lying down.
				playerAnimator.Play(AnimatorHash.DieState, -1, 1.0f);
			}

			// Pushes an input state of None so the player cannot act; it is popped in the final
			// callback.
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);

			var cameraRoot = Contexts.sharedInstance.view.cameraRoot.value;
			var cam = cameraRoot.virtualCam;
			// Follow is cleared so the manual pan is not overridden, and it is restored to the
			// target group at the end.
			cam.Follow = null;
			var camPos = cam.transform.position;
			cam.transform.position = camPos + new Vector3(0, 4, 0);

			// The fade-in runs alongside the pan, with no completion callback.
			Contexts.sharedInstance.game.CreateScreenEffectEntity(fadeInEffect.name, null);

			Sequence s = DOTween.Sequence();
			s.Append(cam.transform.DOMove(camPos, cameraPanDuration.Value).SetEase(Ease.OutExpo));
			s.AppendCallback(() =>
			{
				// Skipped when playerAnimator is null, which the earlier check allowed.
				if (playerAnimator != null)
				{
					playerAnimator.SetTrigger(AnimatorHash.WakeTrigger);
				}
			});
			s.AppendInterval(1.5f);
			s.AppendCallback(() =>
			{
				Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
				// Follow is set back to the target group only after the 1.5 second wait, just
				// before Finish.
				cam.m_Follow = cameraRoot.targetGroup.transform;
				PlayMakerUtils.UpdateFsmThisFrame(Fsm);
				Finish();
			});
		}
	}
}

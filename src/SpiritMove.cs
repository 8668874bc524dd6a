/*
 * Moves the spirit companion entity to a target object's position, flattened to y = 0. It either
 * walks the spirit there with its NavMeshAgent or runs a fade-out, warp, fade-in sequence.
 * Entering can push the UI input state, which is popped once in OnComplete. Completion comes from
 * the destination relay's reached event when walking, from the sequence's final callback when
 * teleporting, or at once with noWait. Fast-forward skips the animation and warps the agent
 * directly. WarpToTarget is static and is also used by SpiritTeleportToInteractor.
 */
using HutongGames.PlayMaker;
using Entitas;
using Entitas.Unity;
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;
using System.Linq;
using System.Collections.Generic;
using Gardaro;

[ActionCategory("Custom - Spirit")]
public class SpiritMove : FsmStateAction, IActionFastForwardable {
	[UIHint(UIHint.Variable)] public bool inputBlock = true;
	public bool specifyFacingDirection;
	[HideIf("NotFixedFacingDirection")] public Facing facingDirection = Facing.FRONTLEFT;

	public bool noWait, teleportToTarget;
	public FsmGameObject target;

	GameEntity e;
	NavMeshAgent navMeshAgent;

	public bool NotFixedFacingDirection() {
		return !specifyFacingDirection;
	}

	public override void OnEnter() {
		if (inputBlock) {
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
		}
		e = Contexts.sharedInstance.game.spiritEntity;
		navMeshAgent = e.navMeshAgent.value;
		if (!navMeshAgent.enabled) {
			navMeshAgent.enabled = true;
		}

		// Following is turned off for the move; SpiritRestoreDefault turns it back on.
		e.isFollowing = false;
		e.isMoving = true;
		e.navMeshAgent.value.speed = AddressableSingletonScriptableObject<GameConfig>.Instance.player.maxMoveSpeed;

		var targetPos = target.Value.transform.position;
		// Height is zeroed so the destination lies on the ground plane whatever the target's
		// height.
		targetPos.y = 0;
		
		if (teleportToTarget) {
			// With noWait the sequence gets no completion callback, because OnComplete is called
			// directly below.
			TweenCallback OnCompleteCallback = null;
			if (!noWait) {
				OnCompleteCallback = OnComplete;
			}
			WarpToTarget(e, targetPos, specifyFacingDirection, facingDirection, OnCompleteCallback);
		} else {
			navMeshAgent.SetDestination(targetPos);
			navMeshAgent.isStopped = false;

			e.isProcessingDestinationRelay = true;
			e.destinationRelay.reachedDestinationEvents.AddOnce(OnReachingDestination);
		}

		// With noWait the state finishes now while the walk or teleport carries on.
		if (noWait) {
			OnComplete();
		}
	}

	private void OnReachingDestination() {
		e.isMoving = false;

		if (!noWait) {
			OnComplete();
		}

		// Facing is applied after the OnComplete check, so it is still set on arrival when noWait
		// ended the state early.
		if (specifyFacingDirection) {
			e.facing.value = facingDirection.GetVector();
		}
	}

	private void OnComplete() {
		if (inputBlock) {
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
		}

		PlayMakerUtils.UpdateFsmThisFrame(Fsm);
		Finish();
	}

	/// <summary>
	/// Warps straight to the target with no input blocking, tween or facing change, and leaves
	/// isMoving untouched.
	/// </summary>
	public void OnFastForward(QuestBehaviour quest) {
		e = Contexts.sharedInstance.game.spiritEntity;
		navMeshAgent = e.navMeshAgent.value;
		e.isFollowing = false;
		var targetPos = target.Value.transform.position;
		targetPos.y = 0;
		navMeshAgent.Warp(targetPos);
	}

	public static void WarpToTarget(GameEntity spirit, Vector3 targetPos, bool specifyFacingDirection = false, Facing facingDirection = Facing.FRONTLEFT, TweenCallback OnCompleteCallback = null) {
		// fade out, move, fade in
		List<SpriteRenderer> renderers = spirit.transform.value.gameObject.GetComponentsInChildren<SpriteRenderer>(true).ToList();
		List<Color> originalColors = new List<Color>();

		var sequence = DOTween.Sequence();
		float fadeDuration = 0.5f;
		// Completes any running tweens on this spirit and its renderers first, so the colors
		// recorded at fade start are not mid-fade values.
		DOTween.Kill(spirit, true);
		foreach (var r in renderers) {
			r.DOKill(true);
		}
		sequence.SetTarget(spirit);
		// The original colors are captured inside the callback, when the sequence starts, not when
		// WarpToTarget is called.
		sequence.AppendCallback(() => {
			foreach(var r in renderers) {
				var currentColor = r.color;
				var destColor = currentColor;
				destColor.a = 0;
				originalColors.Add(currentColor);
				r.DOColor(destColor, fadeDuration);
			}
		});
		// The interval holds the sequence for the fade time, because the DOColor tweens run
		// outside the sequence.
		sequence.AppendInterval(fadeDuration);
		sequence.AppendCallback(() => {
			spirit.navMeshAgent.value.Warp(targetPos);

			if (specifyFacingDirection) {
				spirit.facing.value = facingDirection.GetVector();
			}

			// revert color
			for (int i = 0; i < renderers.Count; ++i) {
				// originalColors is filled in renderer order by the first callback, so index i
				// matches renderers[i].
				var r = renderers[i];
				var destColor = originalColors[i];
				r.DOColor(destColor, fadeDuration);
			}
		});
		sequence.AppendInterval(fadeDuration);
		// The sequence lasts two fade durations, 1 second in total, before this callback runs.
		if (OnCompleteCallback != null) {
			sequence.AppendCallback(OnCompleteCallback);
		}
	}
}

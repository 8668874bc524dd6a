/*
 * Teleports the spirit companion to the current interactor's position plus posOffset, using
 * SpiritMove.WarpToTarget for the fade-out, warp, fade-in effect. The spirit is set following with
 * the interactor as its target. If a wall-movement-blocking collider lies along the offset, the
 * destination is pulled in to the hit point. Input blocking and noWait work as in SpiritMove.
 * Fast-forward warps directly and skips the raycast.
 */
using HutongGames.PlayMaker;
using Entitas;
using Entitas.Unity;
using UnityEngine;
using UnityEngine.AI;
using Rewired;
using DG.Tweening;
using Gardaro;

[ActionCategory("Custom - Spirit")]
public class SpiritTeleportToInteractor : FsmStateAction, IActionFastForwardable {
	public bool inputBlock = true;
	public bool specifyFacingDirection;
	[HideIf("NotFixedFacingDirection")] public Facing facingDirection = Facing.FRONTLEFT;

	public bool noWait;

	public Vector3 posOffset;

	public bool NotFixedFacingDirection() {
		return !specifyFacingDirection;
	}

	public override void OnEnter() {
		if (inputBlock) {
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
		}

		var interactor = GameStateHelper.GetInteractor();
		var spiritEntity = Contexts.sharedInstance.game.spiritEntity;

		TweenCallback OnCompleteCallback = null;
		if (!noWait) {
			OnCompleteCallback = OnComplete;
		}

		spiritEntity.isFollowing = true;
		spiritEntity.isMoving = true;
		spiritEntity.ReplaceTarget(interactor);
		Vector3 targetPos = interactor.transform.value.position + posOffset;

		// The ray runs from the interactor along posOffset for exactly its length; with an offset
		// of (2,0,0) and a wall 1.2 units away, the spirit lands at the wall surface 1.2 units
		// out.
		if (Physics.Raycast(interactor.transform.value.position, posOffset, out RaycastHit hitInfo, posOffset.magnitude, Constants.LayerMask.wallMovementBlocks)) {
			targetPos = hitInfo.point;
		}

		// Height is zeroed after the raycast so the hit point also lies on the ground plane.
		targetPos.y = 0;
		SpiritMove.WarpToTarget(spiritEntity, targetPos, specifyFacingDirection, facingDirection, OnCompleteCallback);
		
		if (noWait) {
			OnComplete();
		}
	}

	private void OnComplete() {
		if (inputBlock) {
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
		}

		Finish();
		PlayMakerUtils.UpdateFsmThisFrame(Fsm);
	}

	public void OnFastForward(QuestBehaviour quest) {
		var interactor = GameStateHelper.GetInteractor();
		var spiritEntity = Contexts.sharedInstance.game.spiritEntity;
		// Fast-forward skips the raycast and the facing change, so with a wall in the way the
		// position can differ from OnEnter.
		Vector3 targetPos = interactor.transform.value.position + posOffset;
		targetPos.y = 0;
		spiritEntity.navMeshAgent.value.Warp(targetPos);
	}
}

/*
 * Returns the spirit companion to its default follow behaviour. It re-enables the NavMeshAgent if
 * it is disabled, sets the spirit following, clears any target and unstops the agent. Per-frame
 * FSM updates are turned on while the action is active, so that without noWait OnUpdate can finish
 * the state once the spirit stops moving. OnExit turns those updates off again. Fast-forward
 * instead warps the spirit next to player 0 and sets it following.
 */
using HutongGames.PlayMaker;
using Entitas.Unity;
using UnityEngine;
using UnityEngine.AI;

[ActionCategory("Custom - Spirit")]
public class SpiritRestoreDefault : FsmStateAction, IActionFastForwardable {
	[UIHint(UIHint.Variable)] public bool inputBlock;
	public bool noWait = true;

	private NavMeshAgent navMeshAgent;
	private GameEntity e;

	public override void OnEnter() {
		PlayMakerUtils.UpdateFsmUpdateStatus(Fsm, true);

		if (inputBlock) {
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
		}

		// The entity and agent are kept in fields so that OnUpdate can poll isMoving.
		RestoreSpirit(out e, out navMeshAgent);

		if (noWait) {
			OnComplete();
		}
	}

	/// <summary>
	/// This runs each frame only while OnEnter has updates enabled; isMoving is set elsewhere, for
	/// example by SpiritMove.
	/// </summary>
	public override void OnUpdate() {
		if (!noWait) {
			if (!e.isMoving) {
				OnComplete();
			}
		}
	}

	public override void OnExit() {
		PlayMakerUtils.UpdateFsmUpdateStatus(Fsm, false);
		PlayMakerUtils.UpdateFsmThisFrame(Fsm);
	}

	private void OnComplete() {
		if (inputBlock) {
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
		}

		Finish();
		PlayMakerUtils.UpdateFsmThisFrame(Fsm);
	}

	public void OnFastForward(QuestBehaviour quest) {
		FastForward();
	}

	public static void FastForward() {
		var playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		var spiritEntity = Contexts.sharedInstance.game.spiritEntity;
		var navMeshAgent = spiritEntity.navMeshAgent.value;
		// The spirit is warped, not walked, to a position derived from player 0's position.
		navMeshAgent.Warp(GameplayHelper.GetValidSpiritPosition(playerEntity.transform.value.position));
		spiritEntity.isFollowing = true;
	}

	public static void RestoreSpirit(out GameEntity spiritEntity, out NavMeshAgent navMeshAgent) {
		spiritEntity = Contexts.sharedInstance.game.spiritEntity;
		navMeshAgent = spiritEntity.navMeshAgent.value;
		if (!navMeshAgent.enabled) {
			navMeshAgent.enabled = true;
		}

		spiritEntity.isFollowing = true;
		// A target, such as the one set by SpiritTeleportToInteractor, is cleared here.
		if (spiritEntity.hasTarget) {
			spiritEntity.RemoveTarget();
		}

		navMeshAgent.isStopped = false;
	}
}

/*
 * SetMonsterAnimatorParameters writes monster animator parameters each frame for monsters that are
 * neither killed nor culled. It sets IsFacingBack when facing z exceeds 0.075, sets IsRunning from
 * the NavMeshAgent only while it is on the navmesh, and fixes both speed multipliers at 1. Facing,
 * animation flags and a NavMeshAgent are read without checks, so every matched monster must have
 * them.
 */
using Entitas;
using UnityEngine;

public class SetMonsterAnimatorParameters : IExecuteSystem {

	private InputContext       inputContext;
	private GameContext        gameContext;
	
	private IGroup<GameEntity> entities;
	
	public SetMonsterAnimatorParameters(Contexts contexts) {
		this.inputContext                   = contexts.input;
		this.gameContext                    = contexts.game;

		this.entities     = gameContext.GetGroup(GameMatcher
			                                         .AllOf(GameMatcher.Monster, GameMatcher.Animator)
			                                         .NoneOf(GameMatcher.Killed, GameMatcher.CulledVisuals));
	}

	public void Execute() {
		foreach (var entity in entities) {
			// Get Components
			var animator       = entity.animator.value;
			var animationFlags = entity.animationFlags.value;

			animator.SetFloat(AnimatorHash.IsFacingBack, entity.facing.value.z > 0.075f ? 1 : 0);
			if(entity.navMeshAgent.value.isOnNavMesh) {
				animator.SetBool(AnimatorHash.IsRunning, !entity.navMeshAgent.value.isStopped);
			}

			animator.SetFloat(AnimatorHash.MoveSpeedMultiplier, 1f);
			animator.SetFloat(AnimatorHash.AttackSpeedMultiplier, 1f);
		}
	}
}

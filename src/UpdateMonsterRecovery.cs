/*
 * Advances the recovery timer of each enemy in combat mode by the frame time, clamped between 0
 * and its recovery stat, so the timer stops once full.
 */
using Entitas;
using UnityEngine;

public class UpdateMonsterRecovery : IExecuteSystem {
	private readonly IGroup<GameEntity> entities;

	public UpdateMonsterRecovery(Contexts contexts) {
		entities = contexts.game.GetGroup(GameMatcher.AllOf(
			GameMatcher.Enemy,
			GameMatcher.Recovery,
			GameMatcher.InCombatMode
		));
	}

	public void Execute() {
		float deltaTime = Time.deltaTime;
		foreach (var e in entities) {
			e.recovery.elapsed = Mathf.Clamp(
				e.recovery.elapsed + deltaTime,
				0,
				e.recovery.stat.Value
			);
		}
	}
}

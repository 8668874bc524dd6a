/*
 * Advances the elapsed time of every unpaused rotation tween by the frame time each frame; unlike
 * position tweens, no speed modifier is applied.
 */
using Entitas;
using UnityEngine;

public class UpdateRotationTween : IExecuteSystem {
	private GameContext gameContext;
	private IGroup<GameEntity> entities;

	public UpdateRotationTween(Contexts contexts){
		gameContext = contexts.game;
		entities = gameContext.GetGroup(GameMatcher.AllOf(
			GameMatcher.RotationTween
		));
	}

	public void Execute(){
		float deltaTime = Time.deltaTime;
		foreach (var e in entities) {
			// tick elapsed time
			if (!e.rotationTween.isPaused) {
				e.rotationTween.elapsed += deltaTime;
			}
		}
	}
}

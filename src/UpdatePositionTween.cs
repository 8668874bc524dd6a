/*
 * Advances the elapsed time of each unpaused position tween by the frame time, scaled by the
 * entity's speed modifier when it has advanced stat modifiers.
 */
using Entitas;
using UnityEngine;

public class UpdatePositionTween : IExecuteSystem {
	private GameContext gameContext;
	private IGroup<GameEntity> entities;

	public UpdatePositionTween(Contexts contexts){
		gameContext = contexts.game;
		entities = gameContext.GetGroup(GameMatcher.AllOf(
			GameMatcher.PositionTween
		));
	}

	public void Execute(){
		float deltaTime = Time.deltaTime;
		foreach (var e in entities) {
			// tick elapsed time
			if (!e.positionTween.isPaused) {
				if (e.hasAdvancedStatModifiers) {
					// A modifier of 0.5 adds half the frame time.
					e.positionTween.elapsed += deltaTime * GameplayHelper.GetEntitySpeedModifier(e);
				} else {
					e.positionTween.elapsed += deltaTime;
				}
			}
		}
	}
}

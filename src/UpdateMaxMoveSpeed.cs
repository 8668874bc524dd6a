/*
 * Each frame, derives the current max move speed of every player-controlled entity. It takes the
 * base or sprint speed, choosing the land or water sprint value from the game config, and scales
 * it by how far that player's input stick is pushed.
 */
using Entitas;
using UnityEngine;

public class UpdateMaxMoveSpeed : IExecuteSystem {
	private InputContext inputContext;
	private IGroup<GameEntity> entities;

	private float sprintSpeedLand;
	private float sprintSpeedWater;

	public UpdateMaxMoveSpeed(Contexts contexts){
		inputContext = contexts.input;
		entities = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(
			GameMatcher.PlayerControlled,
			GameMatcher.MaxMoveSpeed,
			GameMatcher.PlayerId
		));

		sprintSpeedLand = AddressableSingletonScriptableObject<GameConfig>.Instance.player.maxSprintSpeed;
		sprintSpeedWater = AddressableSingletonScriptableObject<GameConfig>.Instance.player.floatMaxSprintSpeed;
	}

	public void Execute(){
		foreach (var e in entities) {
			int playerId = e.playerId.value;

			// The reset to original each frame means the sprint speed lasts only while the entity
			// is sprinting.
			e.maxMoveSpeed.actual = e.maxMoveSpeed.original;
			if (e.isSprinting) {
				e.maxMoveSpeed.actual = e.isinWater ? sprintSpeedWater : sprintSpeedLand;
			}
         
			var inputAxisEntity = inputContext.GetEntityWithInputAxis(playerId);
			var inputAxis = new Vector2(inputAxisEntity.inputAxis.x, inputAxisEntity.inputAxis.y);
			inputAxis = Vector2.ClampMagnitude(inputAxis, 1);
			// Stick tilt, clamped to 1, maps to 20–100% of the speed: an actual speed of 5 at half
			// tilt gives 5 × 0.6 = 3, and an idle stick still allows 1.
			e.maxMoveSpeed.current = e.maxMoveSpeed.actual * Mathf.Lerp(0.2f, 1, inputAxis.magnitude);
		}
	}
}

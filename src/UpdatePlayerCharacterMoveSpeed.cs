/*
 * Each frame, eases the moveSpeed of each active player character toward a target. While moving or
 * rolling, the target is maxMoveSpeed.current scaled by any stat speed modifier; otherwise it is
 * zero. In water, float acceleration values replace the land ones, except during a float
 * transition.
 */
using Entitas;
using UnityEngine;

public class UpdatePlayerCharacterMoveSpeed : IExecuteSystem {
	private IGroup<GameEntity> entities;
	private GameConfig gameConfig;

	private float velocity;

	public UpdatePlayerCharacterMoveSpeed(Contexts contexts){
		gameConfig = AddressableSingletonScriptableObject<GameConfig>.Instance;
		entities = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(
			GameMatcher.Direction,
			GameMatcher.MoveSpeed,
			GameMatcher.PlayerCharacter
		).NoneOf(GameMatcher.Inactive));
	}

	public void Execute(){
		float deltaTime = Time.deltaTime;
		foreach (var e in entities) {
			float deceleration = gameConfig.player.deceleration;
			float acceleration = gameConfig.player.acceleration;

			// We need to update the player deceleration and acceleration
			// when inWater because it is an exceptional case
			if (e.isinWater && !e.hasFloatTransitionEvent) {
				acceleration = gameConfig.player.floatAcceleration;
				deceleration = gameConfig.player.floatDeceleration;
			}

			// Zeroing for a tween is applied first, but the wall or movement branch below still
			// runs and can overwrite it.
			if (e.hasPositionTween) {
				e.moveSpeed.value = 0;
			}
			// Inside a wall, speed is fixed at 70% of the actual max speed, with no easing.
			if (e.hasinWall) {
				e.moveSpeed.value = e.maxMoveSpeed.actual * 0.7f;
			} else if (e.isMoving || e.isRolling) {
				// SMOOTH STOPPING
				// SNAPPY LIFTOFF
				float prevTargetSpeed = e.maxMoveSpeed.current;
				if (e.hasAdvancedStatModifiers) {
					prevTargetSpeed *= GameplayHelper.GetEntitySpeedModifier(e);
				}
				// Deceleration is added, so speed falls only if the configured value is negative.
				// For example, speed 6, target 4, deceleration −20 and dt 0.05 give max(5, 4) = 5.
				if (e.moveSpeed.value < prevTargetSpeed) {
					e.moveSpeed.value = Mathf.Min(e.moveSpeed.value + acceleration * deltaTime, prevTargetSpeed);
				} else {
					e.moveSpeed.value = Mathf.Max(e.moveSpeed.value + deceleration * deltaTime, prevTargetSpeed);
				}
			} else { // DEAD STOP
				e.moveSpeed.value = Mathf.Max(e.moveSpeed.value + deceleration * deltaTime, 0);
			}
		}
	}
}

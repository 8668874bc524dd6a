/*
 * Each frame, mirrors the render transform of every unculled facing entity to match its facing.
 * The sign of the x scale follows facing x, or the stored right-facing flag when x is about 0. It
 * is flipped again when the entity faces away from the camera.
 */
using UnityEngine;
using DG.Tweening;
using Entitas;


public class UpdateRenderTransformFacing : IExecuteSystem {
	private GameContext game;

	private IGroup<GameEntity> entities;
	public UpdateRenderTransformFacing(Contexts contexts){
		game = contexts.game;
		entities = game.GetGroup(GameMatcher.AllOf(
			GameMatcher.Facing,
			GameMatcher.RenderTransform
		).NoneOf(
			GameMatcher.CulledVisuals
		));
	}

	public void Execute() {
		bool isSideScrolling = game.isSideScrollingMode;
		foreach (var e in entities) {
			var facingVector3 = e.facing.value;
			var localScale = e.renderTransform.value.localScale;
			bool wasFacingBack;
			// In side-scrolling mode, the player's stored back-facing flag is used without
			// recomputing it.
			if (isSideScrolling && e.isPlayerCharacter) {
				wasFacingBack = e.facing.wasFacingBack;
			} else {
				wasFacingBack = UpdateBackFacing(e);
			}

			// Only the sign of the x scale changes; its magnitude is kept.
			if ((Mathf.Approximately(facingVector3.x, 0) ? e.facing.wasFacingRight : facingVector3.x > 0)) {
				if (localScale.x < 0) {
					localScale.x *= -1;
				}
			} else {
				if (localScale.x > 0) {
					localScale.x *= -1;
				}
			}

			// For example, a right-facing entity that faces back ends up with a negative x scale.
			if (wasFacingBack) {
				localScale.x *= -1;
			}
			e.renderTransform.value.localScale = localScale;
		}
	}

	/// <summary>
	/// Updates and returns wasFacingBack with hysteresis. It switches on when facing z exceeds
	/// 0.25, or 0.075 for enemies and spirits, and switches off when z is at or below EPSILON, or
	/// 0.075 for them. Values between those thresholds keep the previous state.
	/// </summary>
	public static bool UpdateBackFacing(GameEntity e){
		// override for points on cusps of the 2 angles
		if (e.facing.wasFacingBack) {
			float poleMinAngle = Constants.EPSILON;
			if (e.isEnemy || e.isSpirit) {
				poleMinAngle = 0.075f;
			}
		
			if (e.facing.value.z <= poleMinAngle) {
				e.facing.wasFacingBack = false;
			}
		} else {
			float poleMaxAngle = 0.25f;
			if (e.isEnemy || e.isSpirit) {
				poleMaxAngle = 0.075f;
			}
			if (e.facing.value.z > poleMaxAngle) {
				e.facing.wasFacingBack = true;
			}
		}
		return e.facing.wasFacingBack;
	}
}

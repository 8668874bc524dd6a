/*
 * Detects when the player runs or rolls into a wall and marks the entity as in a wall.
 * OnControllerColliderHit, called by the CharacterController while it moves, sets wallHit and
 * collects each distinct wall transform hit. Update consumes whatever was recorded since its last
 * run: if the entity isn't already in a wall it adds the inWall component with those transforms
 * and sets CannotGetKnockback. It then clears the per-frame state either way.
 */
using Entitas.Unity;
using UnityEngine;
using System.Collections.Generic;

public class PlayerWallCollision : MonoBehaviour {
    private int collidedWalls;
    private bool wallHit;

    private List<Transform> colliders = new List<Transform>();
    private GameEntity gameEntity;

    void OnEnable() {
        gameEntity = gameObject.GetEntityLink().entity as GameEntity;
    }

    private void Update() {
        if (wallHit && !gameEntity.hasinWall) {
			gameEntity.AddinWall(colliders.ToArray());
			gameEntity.animationFlags.value |= AnimationFlags.CannotGetKnockback;
		}
        colliders.Clear();
        wallHit = false;
    }

    void OnControllerColliderHit(ControllerColliderHit hit) {
        // A hit qualifies only when its name starts with "Wall", it sits on the WallColliders
        // layer and its parent is not on the ground-check layer.
        if (hit.gameObject.name.StartsWith("Wall")) {
            if (hit.gameObject.layer != Constants.LayerMask.WallColliders) { return; }

            // Assumes the wall object has a parent transform.
            if (hit.transform.parent.gameObject.layer == Constants.LayerMask.GroundCheckLayerName) {
                return;
            }
            GameEntity gameEntity = gameObject.GetEntityLink().entity as GameEntity;
            AnimatorStateInfo stateInfo = gameEntity.animator.value.GetCurrentAnimatorStateInfo(0);

            if (stateInfo.IsName("Run") || stateInfo.IsName("Float_Run") || stateInfo.IsName("Run_start") || stateInfo.IsName("Float_Boost")) {
                wallHit = true;
            } else if (stateInfo.IsName("Roll")) {
                // A roll counts only in its first 1% of normalized time, or at any point while the
                // DoubleRoll parameter is set.
                if (stateInfo.normalizedTime <= 0.01f || gameEntity.animator.value.GetBool(AnimatorHash.DoubleRoll)) {
                    wallHit = true;
                }
            }
            
            // Once the entity is in a wall, further hits are neither flagged nor collected.
            if (gameEntity.hasinWall) {
                wallHit = false;
            }
			if (wallHit) {
                AddHitColliders(hit.transform);
            }
        }
    }

    void AddHitColliders(Transform transform) {
        if (!colliders.Contains(transform)) {
            colliders.Add(transform);
        }
    }
}

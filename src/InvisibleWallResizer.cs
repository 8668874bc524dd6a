/*
 * Each frame, pulls the four invisible-wall colliders inward so that no side lies beyond the
 * outermost player edge. A side is considered only while its collider centre is offset outward
 * from its anchor: positive z for top, negative z for bottom, negative x for left, positive x for
 * right. The edge is the player position plus or minus playerZSize. When that player is in the
 * ship or transitioning out, the edge is the ship position plus or minus shipOffset instead. When
 * the wall lies beyond the edge, the centre is shifted so the wall's world coordinate equals it.
 * Colliders only ever move inward here. The wall is looked up lazily, and a missing player two
 * ends the frame.
 */
using Entitas;
using Entitas.Unity;
using UnityEngine;

public class InvisibleWallResizer : IExecuteSystem {
    
    GameEntity wallEntity;
    InvisibleWall wallScript;

    /// <summary>
    /// playerZSize serves as the player's half-size on both the z and x axes. shipOffset is the
    /// matching half-size when a player counts as in the ship.
    /// </summary>
    float playerZSize;
    float shipOffset;

    public InvisibleWallResizer(Contexts contexts) {
        playerZSize = 0.195f;
        shipOffset = 1.5f;
    }

    public void Execute() {
        if (wallEntity == null) {
            wallEntity = Contexts.sharedInstance.game.invisibleWall.value.GetEntityLink().entity as GameEntity;
            wallScript = Contexts.sharedInstance.game.invisibleWall.value.GetComponent<InvisibleWall>();
        }

        // Only while the top centre sits above its anchor. Once pulled to or below zero offset,
        // this side is left alone.
        if (wallScript.topCollider.center.z > 0f) {
            GameEntity p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            GameEntity p2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
            // A missing player two returns from Execute, which also skips the sides not yet
            // handled this frame.
            if (p2 == null) return;

            // For example, a player at z 4.0 gives an edge of 4.195, while the same player in or
            // leaving the ship, with the ship at z 4.0, gives 5.5.
            float p1Z = p1.transform.value.position.z + playerZSize;
            if (p1.isInShip
                || (p1.hasTransitioning && p1.transitioning.transitionType == TransitionType.PLAYER_OUT)) {
                    p1Z = Contexts.sharedInstance.game.playerShipEntity.transform.value.position.z + shipOffset;
            }
            float p2Z = p2.transform.value.position.z + playerZSize;
            if (p2.isInShip
                || (p2.hasTransitioning && p2.transitioning.transitionType == TransitionType.PLAYER_OUT)) {
                p2Z = Contexts.sharedInstance.game.playerShipEntity.transform.value.position.z + shipOffset;
            }

            // p1.z -->  N  < --  wall.z
            float z = Mathf.Max(p1Z, p2Z);
            float wallZ = wallScript.top.transform.position.z + wallScript.topCollider.center.z;
            // Example: anchor z 10 and centre z 3 give wallZ 13. With z 5.5, the centre becomes 3
            // + (5.5 - 13) = -4.5, putting the wall at 5.5. The now negative centre turns this
            // branch off on later frames.
            if (wallZ > z) {
                wallScript.topCollider.center = new Vector3(0f, 0f, wallScript.topCollider.center.z + (z - wallZ));
            }
        }

        // Bottom mirrors top along -z. Edges subtract the sizes, Min picks the lowest edge, and
        // the wall is raised to it only when the wall lies below it.
        if (wallScript.btmCollider.center.z < 0f) {
            GameEntity p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            GameEntity p2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
            if (p2 == null) return;

            float p1Z = p1.transform.value.position.z - playerZSize;
            if (p1.isInShip
                || (p1.hasTransitioning && p1.transitioning.transitionType == TransitionType.PLAYER_OUT)) {
                p1Z = Contexts.sharedInstance.game.playerShipEntity.transform.value.position.z - shipOffset;
            }
            float p2Z = p2.transform.value.position.z - playerZSize;
            if (p2.isInShip
                || (p2.hasTransitioning && p2.transitioning.transitionType == TransitionType.PLAYER_OUT)) {
                p2Z = Contexts.sharedInstance.game.playerShipEntity.transform.value.position.z - shipOffset;
            }

            // wall.z --> N < -- p.z
            float z = Mathf.Min(p1Z, p2Z);
            float wallZ = wallScript.bottom.transform.position.z + wallScript.btmCollider.center.z;
            if (wallZ < z) {
                // Example: anchor z -10 and centre -3 give wallZ -13. With z -5, the centre
                // becomes -3 - (-13 + 5) = 5, placing the wall at -5.
                var v = wallScript.btmCollider.center.z - (wallZ - z);
                Debug.Log("btm shift 1");
                wallScript.btmCollider.center = new Vector3(0f, 0f, v);
            }
        }

        // Left repeats the bottom logic on the x axis, moving its collider toward +x down to the
        // lowest player edge.
        if (wallScript.leftCollider.center.x < 0f) {
            GameEntity p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            GameEntity p2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
            if (p2 == null) return;

            float p1X = p1.transform.value.position.x - playerZSize;
            if (p1.isInShip
                || (p1.hasTransitioning && p1.transitioning.transitionType == TransitionType.PLAYER_OUT)) {
                p1X = Contexts.sharedInstance.game.playerShipEntity.transform.value.position.x - shipOffset;
            }
            float p2X = p2.transform.value.position.x - playerZSize;
            if (p2.isInShip
                || (p2.hasTransitioning && p2.transitioning.transitionType == TransitionType.PLAYER_OUT)) {
                p2X = Contexts.sharedInstance.game.playerShipEntity.transform.value.position.x - shipOffset;
            }

            // wall.x --> N < -- p.x
            float x = Mathf.Min(p1X, p2X);
            float wallX = wallScript.left.transform.position.x + wallScript.leftCollider.center.x;
            if (wallX < x) {
                var v = wallScript.leftCollider.center.x - (wallX - x);
                wallScript.leftCollider.center = new Vector3(v, 0f, 0f);
            }
        }

        // Right repeats the top logic on the x axis. The ship entity is fetched once here and used
        // for both players.
        if (wallScript.rightCollider.center.x > 0f) {
            GameEntity p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            GameEntity p2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
            GameEntity ship = Contexts.sharedInstance.game.playerShipEntity;
            if (p2 == null) return;

            float p1X = p1.transform.value.position.x + playerZSize;
            if (p1.isInShip
                || (p1.hasTransitioning && p1.transitioning.transitionType == TransitionType.PLAYER_OUT)) {
                p1X = ship.transform.value.position.x + shipOffset;
            }
            float p2X = p2.transform.value.position.x + playerZSize;
            if (p2.isInShip
                || (p2.hasTransitioning && p2.transitioning.transitionType == TransitionType.PLAYER_OUT)) {
                p2X = ship.transform.value.position.x + shipOffset;
            }

            // p.x --> N < -- wall.x
            float x = Mathf.Max(p1X, p2X);
            float wallX = wallScript.right.transform.position.x + wallScript.rightCollider.center.x;
            if (wallX > x) {
                var v = wallScript.rightCollider.center.x + (x - wallX);
                Debug.Log("shift 2 before" + v.ToString());
                Debug.Log("shift 2 after" + v.ToString());
                wallScript.rightCollider.center = new Vector3(v, 0f, 0f);
            }
        }
    }
}

/*
 * Tracks which players stand near a puzzle piece. Entering the trigger creates a separate
 * player-vicinity entity that points at the piece's entity. Leaving the trigger marks every such
 * entity for that player as destroyed.
 */
using ProjectStar;
using UnityEngine;

public class PuzzlePieceActivationTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other) {
        PlayerBehaviour player;
        // Only active colliders on the Player layer that carry a PlayerBehaviour count.
        if (other != null && other.gameObject.activeInHierarchy && other.gameObject.layer == LayerMask.NameToLayer("Player") && other.gameObject.TryGetComponent<PlayerBehaviour>(out player)) {
            GameEntity puzzlePieceEntity = gameObject.GetSpecificEntity<GameEntity>();
            if (puzzlePieceEntity != null) {
                Contexts.sharedInstance.game.CreateEntity().AddPlayerVicinity(player.playerID, puzzlePieceEntity);
            }
        }
    }

    void OnTriggerExit(Collider other) {
        PlayerBehaviour player;
        if (other != null && other.gameObject.activeInHierarchy && other.gameObject.layer == LayerMask.NameToLayer("Player") && other.gameObject.TryGetComponent<PlayerBehaviour>(out player)) {
            GameEntity puzzlePieceEntity = gameObject.GetSpecificEntity<GameEntity>();
            // Entries are looked up by piece entity and then filtered by player ID, so other
            // players near the same piece keep theirs. Duplicate entries made by repeated trigger
            // enters are all removed.
            foreach (var e in Contexts.sharedInstance.game.GetEntitiesWithPlayerVicinity(puzzlePieceEntity)) {
                if (e.playerVicinity.playerID == player.playerID) {
                    e.isDestroyed = true;
                }
            }
        }
    }
}

/*
 * Adds the world position of each collider on the interactable layer that enters this trigger to
 * the world's explored map-icon table. This happens only while the game is not over and the scene
 * controller reports an overworld scene.
 */
using UnityEngine;

public class MapExplorationColliderBehaviour : MonoBehaviour {

    private void OnTriggerEnter(Collider other) {
        if (Contexts.sharedInstance.framework.isGameOver) {
            return;
        }

        if (!Contexts.sharedInstance.world.hasSceneController) {
            return;
        }

        var sceneController = Contexts.sharedInstance.world.sceneController;
        if (sceneController == null || !sceneController.value.sceneData.isOverworld) {
            return;
        }

        // The layer index is looked up by name on every trigger entry.
        if (Contexts.sharedInstance.world.hasMapIconWorldExploredTable && Contexts.sharedInstance.world.mapIconWorldExploredTable.value != null && other != null && other.gameObject.layer == LayerMask.NameToLayer("Interactable")) {
            Contexts.sharedInstance.world.mapIconWorldExploredTable.value.Add(other.gameObject.transform.position);
        }
    }
}

/*
 * Keeps a world-context set of explored map icon positions, created empty when the system is
 * built. On each frame in an overworld scene before game over, it checks every map icon display
 * link whose owner has a live transform, except player and marker icons. An icon is marked
 * explored when its owner lies within mapIconWorldHotSpotRadius of the camera's look-at target on
 * the XZ plane. Positions are stored as exact Vector3 values, so an owner that moves and is
 * explored again adds a new entry.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using ProjectStar;
using UnityEngine;

/// Marks map icon positions near the camera target as explored
public class MapIconWorldExplorationHandler : IExecuteSystem {
    IGroup<GameEntity> mapIconDisplayLinkEntities;
    public MapIconWorldExplorationHandler(Contexts contexts) {
        var set = new HashSet<Vector3>();
        // Replace overwrites any existing table with a new empty set, so building this system
        // resets exploration progress.
        contexts.world.ReplaceMapIconWorldExploredTable(set);
        this.mapIconDisplayLinkEntities = contexts.game.GetGroup(GameMatcher.MapIconDisplayLink);
    }
    public void Execute() {
        if(Contexts.sharedInstance.framework.isGameOver) {
            return;
        }
        if(!Contexts.sharedInstance.world.hasSceneController) {
            return;
        }
        var scene = Contexts.sharedInstance.world.sceneController;
        // Nothing is explored outside scenes whose data marks them as overworld.
        if(scene == null || !scene.value.sceneData.isOverworld) {
            return;
        }
        var exploreTable = Contexts.sharedInstance.world.mapIconWorldExploredTable.value;
        var radius = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig.mapIconWorldHotSpotRadius;
        var playerPosition = CameraHelper.GetCamLookAtTargetPos();
        foreach(var entity in this.mapIconDisplayLinkEntities) {
            if(entity.mapIconDisplayLink.owner.hasTransform && entity.mapIconDisplayLink.owner.transform.value != null) {
                var type = entity.mapIconDisplayLink.displayType;
                // No exploration for player icons and marker icon
                if(type == MapIconType.Player1 || type == MapIconType.Player2 || type == MapIconType.Marker) {
                    continue;
                }
                var position = entity.mapIconDisplayLink.owner.transform.value.position;
                // The circle test is skipped for positions that are already in the set.
                if(!exploreTable.Contains(position)) {
                    if(PhysicsUtility.PtInCircleXZ(playerPosition, position, radius)) {
                        exploreTable.Add(position);
                    }
                }
            }
        }
    }
}

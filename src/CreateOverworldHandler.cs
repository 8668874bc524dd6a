/*
 * For each create-overworld command entity, builds all map icons and then destroys the command.
 * Two commands in one frame build the icons twice.
 */
using Entitas;
using UnityEngine;

/// Handle request to create overworld
public class CreateOverworldHandler : IExecuteSystem {
    IGroup<WorldEntity> entities;
    public CreateOverworldHandler(Contexts contexts) {
        this.entities = Contexts.sharedInstance.world.GetGroup(WorldMatcher.CreateOverworldCommand);
    }
    public void Execute() {
        foreach(var e in this.entities) {
            
            MapIconHandler.CreateAllMapIcons();
            e.isDestroyed = true;
        }
    }
}

/*
 * When a despawn-scene command is set, flags every active infinity unit spawner for teardown. It
 * clears the activate flag, sets ToDeactivate so DeactivateSpawner despawns its enemies, and sets
 * isInactive, which drops the spawner from this group.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using UnityEngine.UI;
using BehaviorDesigner.Runtime;

public class DeactivateInfinitySpawners : IExecuteSystem {
    
    IGroup<WorldEntity> entities;
    List<WorldEntity> buffer = new List<WorldEntity>(8);

    public DeactivateInfinitySpawners(Contexts contexts) {
        entities = contexts.world.GetGroup(WorldMatcher.AllOf(WorldMatcher.UnitSpawner, WorldMatcher.InfinitySpawner).NoneOf(WorldMatcher.Inactive));
    }

    public void Execute() {
        if(!Contexts.sharedInstance.world.isDespawnSceneCommand)
            return;
        if(entities.count == 0)
            return;
        // The group is copied into the buffer first because setting isInactive removes entities
        // from the group during the loop. The bound is read once, before any change.
        entities.GetEntities(buffer);
        for(int i = entities.count - 1; i >= 0; i--) {
            var e = buffer[i];
            e.isActivateSpawner = false;
            e.isToDeactivate = true;
            e.isInactive = true;
       }
    }
}

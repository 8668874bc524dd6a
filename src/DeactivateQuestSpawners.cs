/*
 * When a despawn-scene command is set, flags every active quest spawner for teardown: its activate
 * flag is cleared, ToDeactivate is set for DeactivateSpawner, and it is marked inactive. Unlike
 * the infinity variant, it does not require a UnitSpawner component.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using UnityEngine.UI;
using BehaviorDesigner.Runtime;

public class DeactivateQuestSpawners : IExecuteSystem {
    
    IGroup<WorldEntity> entities;
    List<WorldEntity> buffer = new List<WorldEntity>(16);

    public DeactivateQuestSpawners(Contexts contexts) {
        entities = contexts.world.GetGroup(WorldMatcher.AllOf(WorldMatcher.QuestSpawner).NoneOf(WorldMatcher.Inactive));
    }

    public void Execute() {
        if(!Contexts.sharedInstance.world.isDespawnSceneCommand)
            return;
        // The group is copied first because marking entities inactive removes them from the group
        // while the loop runs.
        entities.GetEntities(buffer);

        for(int i = buffer.Count-1;i >= 0; i--) {
            var e = buffer[i];
            e.isActivateSpawner = false;
            e.isToDeactivate = true;
            e.isInactive = true;
       }
    }
}

/*
 * Acts at the start of a scene-change outro, when the change comes through a portal whose target
 * scene is the current scene. It sets isFirstInit on every unit spawner marked
 * RespawnInternalPortal, excluding infinity and quest spawners, whose enemy list is empty.
 * ActivateAllSpawners then spawns that wave again. Spawners still holding enemies keep their
 * current wave.
 */
using Entitas;
using UnityEngine;
using UnityEngine.UI;
using BehaviorDesigner.Runtime;

public class RespawnInternalPortal : IExecuteSystem {
    
    IGroup<WorldEntity> entities;
    InputContext inputContext;

    public RespawnInternalPortal(Contexts contexts) {
        entities = contexts.world.GetGroup(WorldMatcher.AllOf(WorldMatcher.UnitSpawner,WorldMatcher.RespawnInternalPortal).NoneOf(WorldMatcher.InfinitySpawner, WorldMatcher.QuestSpawner));
        inputContext = contexts.input;
    }

    public void Execute() {
        if(!Contexts.sharedInstance.framework.hasSceneChangeStatus)
            return;
        // Only the TransitOutroStart status counts; earlier transition steps are ignored.
        if(Contexts.sharedInstance.framework.sceneChangeStatus.status != SceneChangeStatus.TransitOutroStart)
            return;
        
        ChangeSceneInfo info = Contexts.sharedInstance.framework.changeSceneCommand.info;
        
        // The portal check covers changes not made through a portal, and the scene comparison
        // limits this to portals inside the same scene.
        if (info.currPortal && info.currSceneData == info.targetSceneData) {
            foreach (var e in entities)
            {
                // Only spawners with no tracked enemies are reset, so a wave that is partly alive
                // is never doubled.
                if (e.spawnedEnemies.value.Count <= 0)
                {
                    e.isFirstInit = true;
                }
            }
        }
    }
}

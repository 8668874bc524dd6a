/*
 * Lets the highest-priority unit in combat take over the scene zone's visual settings, then hands
 * them back once that unit leaves combat. Initialize puts an owner component holding null on the
 * world, and the owner check refuses every unit until that component exists. Execute runs only in
 * world input state: it issues a visual change command for each qualifying unit and records that
 * unit as owner. Cleanup, when the recorded owner is no longer in combat, restores the global
 * blend duration and unblocks zone detection. The blend duration override written by Cleanup is
 * removed again when a scene transition intro ends.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar.Data;
using UnityEngine;

namespace ProjectStar
{
    /// <summary>
    /// Handler for the <see cref="UnitConfig"/> visual data override. System execute only when aggro, and cleanup once no longer aggro.
    /// </summary>
    public class SpawnUnitVisualDataOverrideHandler : IExecuteSystem, IInitializeSystem, ICleanupSystem, ISceneChangeStatusListener
    {
        IGroup<GameEntity> entities;
        public SpawnUnitVisualDataOverrideHandler(Contexts contexts)
        {
            // Holds every game entity with a unit config; combat state is checked per entity in
            // Execute, not in the matcher.
            entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.UnitConfig));
        }

        public void Initialize()
        {
            var world = Contexts.sharedInstance.world;
            // Replacing with null creates the owner component, meaning "no owner"; without it
            // ValidateUnitVisualDataOverrideOwner returns false for every unit and no override is
            // ever applied.
            world.ReplaceCurrentUnitVisualDataOverrideOwner(null);
            Contexts.sharedInstance.framework.sceneCommandOwnerEntity?.AddSceneChangeStatusListener(this);
        }
        
        public void Execute()
        {
            var input = Contexts.sharedInstance.input;
            if(input.GetCurrentInputState() != InputState.World)
                return;
            
            foreach(var entity in entities)
            {   
                if(!entity.isInCombatMode)
                    continue;
                
                var entityUnitConfig = entity.unitConfig.value;
                // Each successful entity becomes owner at once, so a later entity must beat the
                // new owner's priority, and the highest priority seen in a frame wins. The current
                // owner fails against its own equal priority, so its command is not reissued every
                // frame.
                if (entityUnitConfig == null || !ValidateUnitVisualDataOverrideOwner(entityUnitConfig))
                    continue;
                
                var d = entityUnitConfig.onAggroVisualDataOverride;
                var bd = entityUnitConfig.visualDataOverrideBlendDuration;
                
                if (d != null)
                {
                    var world = Contexts.sharedInstance.world;
                    // A negative per-unit duration falls back to the global one: -1 uses the
                    // global blend duration, while 0 applies the change with zero blend.
                    var dt = bd >= 0 ? bd : AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.globalBlendDuration;
                    // Stays blocked until Cleanup sees the owner out of combat.
                    world.isBlockSceneZoneDetection = true;
                    world.ReplaceChangeSceneZoneVisualCommand(d, dt);
                    world.ReplaceCurrentAdjustTrigger(null);
                    world.ReplaceCurrentUnitVisualDataOverrideOwner(entity);
                }
            }
        }

        public void Cleanup()
        {
            if (!Contexts.sharedInstance.world.hasCurrentUnitVisualDataOverrideOwner)
                return;
            var owner = Contexts.sharedInstance.world.currentUnitVisualDataOverrideOwner.value;
            // Returns both when the owner is null and when it is still in combat; only an owner
            // that has left combat releases the override.
            if (owner is not {isInCombatMode: false})
                return;
            
            var world = Contexts.sharedInstance.world;
            var dt = AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.globalBlendDuration;
            world.ReplaceOverrideSceneZoneVisualBlendDuration(dt);
            world.isBlockSceneZoneDetection = false;
            world.ReplaceCurrentUnitVisualDataOverrideOwner(null);
        }

        bool ValidateUnitVisualDataOverrideOwner(UnitConfig newEntry)
        {
            if (!Contexts.sharedInstance.world.hasCurrentUnitVisualDataOverrideOwner)
                return false;
            if (newEntry == null)
                return false;
            
            var currentOwner = Contexts.sharedInstance.world.currentUnitVisualDataOverrideOwner.value;
            if (currentOwner == null)
                return true;
            // Ties go to the current owner because the comparison is strict.
            if (newEntry.visualDataOverrideBlendPriority > currentOwner.unitConfig.value.visualDataOverrideBlendPriority)
                return true;
            
            return false;
        }

        public void OnSceneChangeStatus(FrameworkEntity entity, SceneChangeStatus status)
        {
            if (status == SceneChangeStatus.TransitIntroEnd)
            {
                var world = Contexts.sharedInstance.world;
                if (world.hasOverrideSceneZoneVisualBlendDuration)
                {
                    // Drops the blend duration that Cleanup wrote once the transition intro has
                    // ended.
                    world.RemoveOverrideSceneZoneVisualBlendDuration();
                }
            }
        }
    }
}

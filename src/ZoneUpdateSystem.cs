/*
 * For each camera root entity, picks the topmost adjust trigger from the collected candidates.
 * When it differs from the world's current trigger, it stores the new one and issues a scene zone
 * visual change command built from all candidates. Nothing happens while there is no scene
 * controller or zone detection is blocked.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class ZoneUpdateSystem : IExecuteSystem
{
    IGroup<ViewEntity> entities;

    public ZoneUpdateSystem(Contexts contexts)
    {
        entities = contexts.view.GetGroup(ViewMatcher.CameraRoot);
    }


    public void Execute()
    {
        foreach (var e in entities)
        {
            WorldContext wContext = Contexts.sharedInstance.world;

            if (!wContext.hasSceneController || wContext.sceneController.value == null || wContext.isBlockSceneZoneDetection)
            {
                // return ends the whole Execute, so any remaining camera roots are skipped as
                // well.
                return;
            }


            List<AdjustTrigger> candidates = SceneZoneHelper.CollateCameraTargetAdjustTriggers(out var cameraAdjust);
            AdjustTrigger topmostCandidate = null;
            AdjustTrigger currentAdjustTrigger = null;

            if (wContext.hasCurrentAdjustTrigger)
            {
                currentAdjustTrigger = wContext.currentAdjustTrigger.value;
            }

            if (candidates.Count > 0)
            {
                // The last candidate counts as topmost. With no candidates the result is null, so
                // leaving every trigger also counts as a change.
                topmostCandidate = candidates[candidates.Count - 1];
            }

            if (topmostCandidate != currentAdjustTrigger)
            {
                Contexts.sharedInstance.world.ReplaceCurrentAdjustTrigger(topmostCandidate);
                float delayTime = 0.0f;
                var newVisualData = SceneZoneHelper.PrepareVisualData(candidates, out delayTime);
                var frameworkEntity = Contexts.sharedInstance.framework.sceneCommandOwnerEntity;

                if (frameworkEntity != null)
                {
                    // The delay from PrepareVisualData is set to 0 for the first trigger, or while
                    // a scene change status other than TransitOutroEnd is present. With no scene
                    // command owner, the delay is kept.
                    if (currentAdjustTrigger == null || (frameworkEntity.hasSceneChangeStatus && frameworkEntity.sceneChangeStatus.status != SceneChangeStatus.TransitOutroEnd))
                    {
                        delayTime = 0.0f;
                    }
                }

                Contexts.sharedInstance.world.ReplaceChangeSceneZoneVisualCommand(newVisualData, delayTime);
            }
        }
    }
}

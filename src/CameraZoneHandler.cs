/*
 * Reacts when the override-camera-effect flag is set or cleared on a view entity. Setting it shuts
 * down zone blending, and clearing it re-queries the zone visuals at the camera's look-at point
 * and blends the camera toward them.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class CameraZoneHandler : ReactiveSystem<ViewEntity>
{
    private readonly IGroup<ViewEntity> entities;

    public CameraZoneHandler(Contexts contexts) : base(contexts.view)
    {
        entities = contexts.view.GetGroup(ViewMatcher.OverrideCameraEffect);
    }

    protected override void Execute(List<ViewEntity> entities)
    {
        foreach (var entity in entities)
        {
            if (entity.isOverrideCameraEffect)
            {
                SceneZoneVisualHandler.ShutdownBlendCamera();
            }
            else
            {
                RefreshCameraZoneBlending();
            }
        }
    }

    void RefreshCameraZoneBlending()
    {
        float vignetteBlendAmount;
        // The query returns the zone's visual data and writes its vignette blend amount into the
        // out variable, and both are passed to BlendCamera together.
        SceneZoneVisualHandler.BlendCamera(SceneZoneHelper.QueryLocationVisualData(CameraHelper.GetCamLookAtTargetPos(), out vignetteBlendAmount), vignetteBlendAmount);
    }

    protected override bool Filter(ViewEntity entity)
    {
        // Only handle zonal blending while in the world input state
        if (Contexts.sharedInstance.input.GetCurrentInputState() == InputState.World)
        {
            // The test is on the global input state, not on the entity, so flag changes collected
            // outside the world state are dropped rather than applied later.
            return true;
        }

        return false;
    }

    protected override ICollector<ViewEntity> GetTrigger(IContext<ViewEntity> context)
    {
        return context.CreateCollector(ViewMatcher.OverrideCameraEffect.AddedOrRemoved());
    }
}

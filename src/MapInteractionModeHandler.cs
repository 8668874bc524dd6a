/*
 * Applies each change of map interaction mode. None and Controller both show the center crosshair,
 * recentering the map and crosshair first if it was hidden. Touch recenters, hides the crosshair
 * and deselects icons that are not being used by the mouse. The mode starts as None, and changes
 * are acted on only once a map camera exists.
 */
using System.Collections.Generic;
using Entitas;

public class MapInteractionModeHandler : ReactiveSystem<GUIEntity>, IInitializeSystem
{
    public MapInteractionModeHandler(Contexts contexts) : base(contexts.gUI)
    {
    }

    public void Initialize()
    {
        // Sets the starting mode on the unique GUI entity.
        Contexts.sharedInstance.gUI.ReplaceMapInteractionMode(MapInteractionMode.None);
    }

    protected override void Execute(List<GUIEntity> entities)
    {
        foreach (GUIEntity guiEntity in entities)
        {
            //only applicable to keyboard / controller, use reset for touch controls
            if (guiEntity.mapInteractionMode.value == MapInteractionMode.None)
            {
                MapInteractionModeReset();
            }
            else if (guiEntity.mapInteractionMode.value == MapInteractionMode.Touch)
            {
                MapInteractionModeTouch();
            }
            else if (guiEntity.mapInteractionMode.value == MapInteractionMode.Controller)
            {
                MapInteractionModeController();
            }
        }
    }

    void MapInteractionModeReset()
    {
        var reticle = Contexts.sharedInstance.gUI.mapUICenterCrosshair.value;

        // Recenters only when the crosshair was hidden, so a visible crosshair keeps its position.
        if (!reticle.displayStatus)
        {
            MapHelper.CenterMapCrosshairAndMapCamera();
        }
        reticle.Show();
    }

    void MapInteractionModeTouch()
    {
        //do this so that it's centralized to the target
        MapHelper.CenterMapCrosshairAndMapCamera();
        Contexts.sharedInstance.gUI.mapUICenterCrosshair.value.Hide();

        //deselect all 
        foreach (GUIEntity guiEntity in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.MapIcon))
        {
            // Icons under mouse interaction keep their selection.
            if (!guiEntity.mapIcon.value.buttonState.HasFlag(UIButton.ButtonState.InteractedByMouse))
                guiEntity.mapIcon.value.Deselect();
        }
    }

    void MapInteractionModeController()
    {
        var reticle = Contexts.sharedInstance.gUI.mapUICenterCrosshair.value;

        if (!reticle.displayStatus)
        {
            MapHelper.CenterMapCrosshairAndMapCamera();
        }
        reticle.Show();
    }

    protected override bool Filter(GUIEntity entity)
    {
        // Mode changes are skipped until the map camera exists.
        if (!Contexts.sharedInstance.view.hasMapCamera)
        {
            return false;
        }

        return true;
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context)
    {
        // Only care about entities that are paired with the Map panel and GUI entity. (To avoid needing to hardcode in a sortingOrder value to define behaviors)
        return context.CreateCollector(GUIMatcher.MapInteractionMode);
    }
}

/*
 * Steps the map camera zoom tier by one from button commands for players focused on the map panel:
 * MapCamZoomAdjust raises the tier index and MapCamZoomReset lowers it. The index is clamped to
 * the zoom tier table. ReplaceMapCameraZoom is called only when the index actually changes, and
 * that change triggers MapCameraZoomTierHandler to animate.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class MapCameraZoomInputToggleHandler : ReactiveSystem<GUIEntity>
{
    public MapCameraZoomInputToggleHandler(Contexts contexts) : base(contexts.gUI)
    {
    }

    protected override void Execute(List<GUIEntity> entities)
    {
        foreach (GUIEntity entity in entities)
        {
            var mapConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig;
            var mapCamEntity = Contexts.sharedInstance.view.mapCameraEntity;
            // Read again for each command, so two commands in one batch each step from the tier
            // the previous one set.
            var desiredIndex = mapCamEntity.mapCameraZoom.zoomTierIndex;

            if (MapHelper.IsPlayerFocusedOnMapPanel(entity.uICommand.player.playerId.value))
            {
                if ((UIInputType)entity.uICommand.inputTypeID == UIInputType.MapCamZoomAdjust)
                {
                    desiredIndex += 1;
                }
                else if ((UIInputType)entity.uICommand.inputTypeID == UIInputType.MapCamZoomReset)
                {
                    desiredIndex -= 1;
                }

                desiredIndex = Mathf.Clamp(desiredIndex, 0, mapConfig.mapZoomTierInfoTable.Count - 1);

                if (desiredIndex != mapCamEntity.mapCameraZoom.zoomTierIndex)
                {
                    int desiredZoom = mapConfig.mapZoomTierInfoTable[desiredIndex].zoom;
                    mapCamEntity.ReplaceMapCameraZoom(desiredZoom, desiredIndex);
                }
            }
        }
    }

    /// <summary>
    /// Only the two zoom command types pass, so other UI commands never reach Execute.
    /// </summary>
    protected override bool Filter(GUIEntity entity)
    {
        return entity.uICommand.inputTypeID == (int)UIInputType.MapCamZoomAdjust ||
               entity.uICommand.inputTypeID == (int)UIInputType.MapCamZoomReset;
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context)
    {
        return context.CreateCollector(GUIMatcher.AnyOf(GUIMatcher.UICommand));
    }
}

/*
 * Applies the current zoom tier to the map view. It tweens the virtual camera's orthographic size
 * to the tier's zoom value, shows or hides map icons by their zoom range, refreshes the
 * Cinemachine confiner bounds, and fades the grid lines to the tier's alpha. The reactive path
 * fires whenever MapCameraZoom is added or replaced on the overworld, and it always animates.
 * RefreshZoomTierHandler runs the same steps on demand and applies them instantly when given
 * false.
 */
using Cinemachine;
using DG.Tweening;
using Entitas;
using UnityEngine;

public class MapCameraZoomTierHandler : ReactiveSystem<ViewEntity>
{
	public MapCameraZoomTierHandler(Contexts contexts) : base(contexts.view)
	{

	}

    protected override void Execute(System.Collections.Generic.List<ViewEntity> entities)
	{
		// Every step reads the single map camera entity, so extra collected entities only repeat
		// the same refresh.
		foreach(ViewEntity entity in entities)
		{
            UpdateZoom(true);
            Contexts.sharedInstance.view.mapCamera.value.RefreshCinemachineConfinerBoundsCollider(true);
            UpdateGridLinesAlpha(true);
		}
	}

    public static void RefreshZoomTierHandler(bool playAnim)
    {
        UpdateZoom(playAnim);
        Contexts.sharedInstance.view.mapCamera.value.RefreshCinemachineConfinerBoundsCollider(true);
        UpdateGridLinesAlpha(playAnim);
    }

    protected override bool Filter(ViewEntity entity)
	{
        if (Contexts.sharedInstance.world.sceneControllerEntity == null)
        {
            return false;
        }

        if (Contexts.sharedInstance.world.sceneController.value != null && !Contexts.sharedInstance.world.sceneController.value.sceneData.isOverworld)
        {
            return false;
        }

        return true;
    }

    protected override ICollector<ViewEntity> GetTrigger(IContext<ViewEntity> context)
	{
		return context.CreateCollector(ViewMatcher.AnyOf(ViewMatcher.MapCameraZoom));
	}

    private static void UpdateZoom(bool playAnim)
    {
        MapConfig mapConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig;
        float tweenTime = playAnim ? mapConfig.confinerTweenDuration : 0.0f;

        var virtualCamera = Contexts.sharedInstance.view.mapCamera.value.virtualCam;
        var zoomTarget = Contexts.sharedInstance.view.mapCameraEntity.mapCameraZoom.value;
        // Stops any running zoom tween on this camera so it cannot fight the new one. The new
        // tween reuses the same id.
        DOTween.Kill(virtualCamera.GetInstanceID());

        // Icon visibility uses the target zoom, not the size being tweened, so icons switch when
        // the tween starts.
        UpdateMapIconsVisibility(Contexts.sharedInstance.view.GetMapUISpecificZoomFactor(zoomTarget));

        // SetUpdate(true) runs the tween on unscaled time, so zoom animates even while the game is
        // paused. When playAnim is false, the duration is 0.
        DOTween.To(() => virtualCamera.m_Lens.OrthographicSize, x => virtualCamera.m_Lens.OrthographicSize = x, zoomTarget, tweenTime)
               .SetId(virtualCamera.GetInstanceID())
               .SetUpdate(true)
               .OnComplete(() => { });
    }

    private static void UpdateMapIconsVisibility(float zoomParam)
    {
        foreach (GUIEntity iconEntity in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.MapIcon))
        {
            MapIcon mapIcon = iconEntity.mapIcon.value;
            if (mapIcon.mapIconInfoCache != null)
            {
                MapConfig.MapIconInfo iconInfo = mapIcon.mapIconInfoCache;
                // The range is inclusive: an icon with min 2 and max 5 is visible at zoom factors
                // 2 through 5. Icons without cached info keep their current visibility.
                bool visible = zoomParam <= iconInfo.maxZoomVisibility && zoomParam >= iconInfo.minZoomVisibility;
                mapIcon.ToggleVisibility(visible);
            }
        }
    }

    private static void UpdateGridLinesAlpha(bool playAnim)
    {
        ViewEntity mapCamEntity = Contexts.sharedInstance.view.mapCameraEntity;
        MapConfig mapConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig;

        int curZoomTierIndex = mapCamEntity.mapCameraZoom.zoomTierIndex;
        MapConfig.MapZoomTierInfo zoomInfo = mapConfig.mapZoomTierInfoTable[curZoomTierIndex];

        SpriteRenderer gridLines = Contexts.sharedInstance.world.mapUIWorldSceneController.value.gridLines;

        float tweenTime = playAnim ? mapConfig.confinerTweenDuration : 0.0f;
        // Stops an earlier fade on the renderer before starting the new one; this fade also runs
        // on unscaled time.
        DOTween.Kill(gridLines);
        gridLines.DOFade(zoomInfo.gridLinesAlpha, tweenTime)
		         .SetUpdate(true);
    }
}

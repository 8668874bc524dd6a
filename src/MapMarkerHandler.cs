using Entitas;
using Rewired;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using ProjectStar;

/// <summary>
/// Places or removes the single map marker (world index 0) in response to the marker add/remove
/// command.
/// </summary>
public class MapMarkerHandler : ReactiveSystem<GUIEntity>
{
    public MapMarkerHandler(Contexts contexts) : base(contexts.gUI)
    {

    }

    protected override void Execute(List<GUIEntity> entities)
    {
        foreach (GUIEntity entity in entities)
        {
            ProcessUICommand(entity.uICommand);
        }
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context)
    {
        // Only care about entities that are paired with the Map panel and GUI entity. (To avoid needing to hardcode in a sortingOrder value to define behaviors)
        return context.CreateCollector(GUIMatcher.AnyOf(GUIMatcher.UICommand));
    }

    protected override bool Filter(GUIEntity entity)
    {
        // Repeating commands are ignored, so holding the button toggles the marker only once.
        if (!entity.hasUICommand || (entity.hasUICommand && entity.uICommand.repeating))
        {
            return false;
        }

        if (!Contexts.sharedInstance.view.hasMapCamera)
        {
            return false;
        }

        if (Contexts.sharedInstance.world.sceneControllerEntity == null)
        {
            return false;
        }

        // A null scene controller passes this check; the overworld test applies only when one
        // exists.
        if (Contexts.sharedInstance.world.sceneController.value != null && !Contexts.sharedInstance.world.sceneController.value.sceneData.isOverworld)
        {
            return false;
        }

        UnityEngine.Camera mapCameraComponent = Contexts.sharedInstance.view.mapCameraEntity.camera.value;
        bool targetMapCameraActive = mapCameraComponent.enabled && mapCameraComponent.gameObject.activeInHierarchy;
        return targetMapCameraActive && Contexts.sharedInstance.gUI.mapPanel.value.inFocus;
    }

    bool IsMapMarkerSelectedByAnyPlayer()
    {
        foreach (var playerEntity in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
        {
            if (IsMapMarkerSelectedByPlayer(playerEntity.playerId.value))
            {
                return true;
            }
        }
        return false;
    }

    bool IsMapMarkerSelectedByPlayer(int playerID)
    {
        GUIEntity guiEntity = Contexts.sharedInstance.gUI.GetEntityWithPlayerUIButtonSelection(playerID);

        if (guiEntity != null)
        {
            UIButton currentlySelectedBtn = guiEntity.playerUIButtonSelection.button;

            if (currentlySelectedBtn != null && currentlySelectedBtn.buttonState.HasFlag(UIButton.ButtonState.Selected))
            {
                if (currentlySelectedBtn.TryGetComponent<MapIcon>(out var mapIconComponent))
                {
                    var mapIconGUIEntity = Contexts.sharedInstance.gUI.GetEntityWithMapIconWorldCollider(mapIconComponent.worldCollider);

                    if (mapIconGUIEntity != null && mapIconGUIEntity.mapIcon.mapIconType == MapIconType.Marker)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    void ProcessUICommand(UICommandComponent UICommandComponentValue)
    {
        bool mouseCenterCrosshairDisplayStatus = Contexts.sharedInstance.gUI.mapUICenterCrosshair.value.displayStatus;

        int playerID = UICommandComponentValue.player.playerId.value;

        bool isMapMarkerSelected = IsMapMarkerSelectedByAnyPlayer();

        // When the input is from the mouse, or the crosshair is hidden as in touch mode, the
        // marker is placed at the cursor. Otherwise it is placed at the camera follow target under
        // the reticle.
        if (UICommandComponentValue.isMouseInput || !mouseCenterCrosshairDisplayStatus)
        {
            // A mouse command of another type falls through to the check below and is also ignored
            // there.
            if (UICommandComponentValue.inputTypeID == (int)AssignableButtons.MapMarkerAddRemove)
            {
                //check if map marker is created; remove that marker
                if (isMapMarkerSelected)
                {
                    ClearMarker(0);
                    return;
                }

                Vector2 currentMousePos = Rewired.ReInput.controllers.Mouse.screenPosition;

                RectTransform outputRect = Contexts.sharedInstance.gUI.inventoryPanel.value.mapRenderUIOutputDisplay.rectTransform;
                UnityEngine.Camera renderToTextureCameraComponent = Contexts.sharedInstance.view.mapCamera.value.renderToTextureCam;

                Vector2 localPoint;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(outputRect, currentMousePos, null, out localPoint);

                // Convert local point to normalized coordinates (0,0 to 1,1)
                Vector2 normalizedPoint = Rect.PointToNormalized(outputRect.rect, localPoint);

                // Convert the normalized point to a ray for 3D raycasting
                Ray ray = renderToTextureCameraComponent.ViewportPointToRay(normalizedPoint);

                // Perform the raycast
                if (Physics.Raycast(ray, out RaycastHit hit))
                {
                    ProcessMarkerLocation(0, hit.point);
                }

                return;

            }

            //else, it's keyboard and controller, and reticle is active
        }

        //if it's tapped with touch controls, it should execute; badge will already be disabled at this point from the UIButton hover
        if (UICommandComponentValue.inputTypeID == (int)AssignableButtons.MapMarkerAddRemove)
        {
            //check if map marker is created; remove that marker
            if (isMapMarkerSelected)
            {
                ClearMarker(0);
                return;
            }

            //create a map marker at mouse position in the map; use reticler position instead
            //do this when it's locked
            ProcessMarkerLocation(0, Contexts.sharedInstance.view.mapCamera.value.followTarget.position);
        }
    }

    /// <summary>
    /// Deactivates the world marker at the given index, but hides every Marker icon regardless of
    /// index.
    /// </summary>
    void ClearMarker(int index)
    {
        Contexts.sharedInstance.game.GetEntityWithMapMarkerWorldIndex(index).mapMarkerWorld.value.Deactivate();

        var mapMarkerIcons = Contexts.sharedInstance.gUI.GetEntitiesWithMapIconMapIconType(MapIconType.Marker);
        foreach (var markerIcon in mapMarkerIcons)
        {
            markerIcon.mapIcon.value.gameObject.SetActive(false);
        }

        Contexts.sharedInstance.audio.PlaySound(GameConfig.Instance.audioConfig.mapMarkerRemoved, default(Vector3), float.PositiveInfinity);
    }

    void ProcessMarkerLocation(int index, Vector3 location)
    {
        //place it on both, one update it's off the GUI map, but that's moved to world icon
        //for the GUI counterpart, make sure it's bounded to the map camera bounds; move it to the closest corner boundary
        DOTween.Kill("MapMarkerClearTween", false);

        //place it on both, 
        GameEntity mapMarkerGameEntity = Contexts.sharedInstance.game.GetEntityWithMapMarkerWorldIndex(index);

        // Height is flattened to 0 before both the world marker and its icon are placed.
        location.y = 0f;
        mapMarkerGameEntity.mapMarkerWorld.value.Activate(location);

        var mapMarkerIcons = Contexts.sharedInstance.gUI.GetEntitiesWithMapIconMapIconType(MapIconType.Marker);
        foreach (GUIEntity guiEntity in mapMarkerIcons)
        {
            MapIconComponent mapMarkerIconComponent = guiEntity.mapIcon;
            mapMarkerIconComponent.value.gameObject.SetActive(true);
            mapMarkerIconComponent.value.transform.position = location;
        }

        Contexts.sharedInstance.audio.PlaySound(GameConfig.Instance.audioConfig.mapMarkerPlaced, default(Vector3), float.PositiveInfinity);

        ValidateMarkerOutOfBounds(location);
    }

    /// <summary>
    /// A marker outside the camera confiner is removed at once in the world. Its icon stays visible
    /// for 0.5 s, then hides.
    /// </summary>
    void ValidateMarkerOutOfBounds(Vector3 location)
    {
        BoxCollider boundConfinerCollider = Contexts.sharedInstance.world.mapUIWorldSceneController.value.mapCamFollowTargetConfiner;

        // Height is matched to the confiner so that only the XZ footprint is tested.
        location.y = boundConfinerCollider.transform.position.y;

        if (boundConfinerCollider.bounds.Contains(location))
        {
            return;
        }

        //if out of bounds, clear the marker
        Contexts.sharedInstance.game.GetEntityWithMapMarkerWorldIndex(0).mapMarkerWorld.value.Deactivate();

        DOTween.Kill("MapMarkerClearTween", false);
        Sequence sequence = DOTween.Sequence();
        sequence.SetId("MapMarkerClearTween");
        sequence.AppendInterval(0.5f);

        sequence.AppendCallback(delegate ()
        {
            var mapMarkerIcons = Contexts.sharedInstance.gUI.GetEntitiesWithMapIconMapIconType(MapIconType.Marker);
            foreach (GUIEntity guiEntity in mapMarkerIcons)
            {
                MapIconComponent mapMarkerIconComponent = guiEntity.mapIcon;
                mapMarkerIconComponent.value.gameObject.SetActive(false);
            }
        });

        // Runs on unscaled time so that the hide still happens while the game is paused in the
        // menu.
        sequence.SetUpdate(true);
    }
}

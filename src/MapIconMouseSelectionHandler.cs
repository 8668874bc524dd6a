/*
 * Each frame, while the map panel is focused, the interaction mode is None and the cursor is
 * enabled, turns the mouse position on the map's render texture display into a ray from the
 * render-to-texture camera and raycasts it against the UI layer. A hit collider is looked up to
 * its map icon GUI entity. Hover enter and exit are raised only when the icon under the cursor
 * changes, which is tracked in currMouseOverMapIcon.
 */
using Entitas;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MapIconMouseSelectionHandler : IExecuteSystem, ISystem
{
    IGroup<ViewEntity> mapCameraEntities;

    /// <summary>
    /// The icon currently receiving hover, or null when there is none, so UnSelectCurrMapIcon exits
    /// it exactly once.
    /// </summary>
    MapIcon currMouseOverMapIcon = null;

    public MapIconMouseSelectionHandler(Contexts contexts)
    {
        mapCameraEntities = contexts.view.GetGroup(ViewMatcher.MapCamera);
    }

    public void Execute()
    {
        // If there is no map panel component, this check passes and the rest still runs.
        if (Contexts.sharedInstance.gUI.hasMapPanel && !Contexts.sharedInstance.gUI.mapPanel.value.inFocus)
        {
            return;
        }

        if (Contexts.sharedInstance.gUI.mapInteractionMode.value != MapInteractionMode.None)
        {
            return;
        }

        //we only check if the mouse input is enabled, since we do have gamepad controls here
        if (!Contexts.sharedInstance.input.cursor.enabled)
        {
            return;
        }

        if (!Application.isFocused)
        {
            return;
        }

        foreach (ViewEntity mapCameraEntity in mapCameraEntities)
        {
            //failsafe; if a port got disconnected, we the port won't have a mouse? this will prevent the crash
            if (Contexts.sharedInstance.input.GetEntityWithInputAxis(InputAxis.PlayerPortrait1HorizontalReversed) == null)
            {
                // Returning here skips every remaining camera as well.
                return;
            }

            GUIEntity uiCommandGUIEntity = Contexts.sharedInstance.gUI.uICommandOwnerEntity;

            if (uiCommandGUIEntity != null && uiCommandGUIEntity.hasUICommand)
            {
                // While a mouse command repeats, the hover state is left unchanged.
                if (uiCommandGUIEntity.uICommand.isMouseInput && uiCommandGUIEntity.uICommand.repeating)
                {
                    return;
                }
            }

            Vector2 mousePos = Rewired.ReInput.controllers.Mouse.screenPosition;

            RectTransform outputRect = Contexts.sharedInstance.gUI.inventoryPanel.value.mapRenderUIOutputDisplay.rectTransform;
            UnityEngine.Camera renderToTextureCameraComponent = Contexts.sharedInstance.view.mapCamera.value.renderToTextureCam;

            Vector2 localPoint;
            // The null camera means the rect is treated as part of a screen-space overlay canvas.
            // Example: a cursor at the rect's center normalizes to (0.5, 0.5), which becomes a ray
            // through the middle of the render camera's view.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(outputRect, mousePos, null, out localPoint);

            // Convert local point to normalized coordinates (0,0 to 1,1)
            Vector2 normalizedPoint = Rect.PointToNormalized(outputRect.rect, localPoint);

            // Convert the normalized point to a ray for 3D raycasting
            Ray ray = renderToTextureCameraComponent.ViewportPointToRay(normalizedPoint);

            //get distance
            UnityEngine.Camera mainCameraComponent = Contexts.sharedInstance.view.mapCamera.value.mapMainCam;

            // Perform the raycast
            RaycastHit hitInfo;
            // The ray's length is the main map camera's clip range, and only colliders on the UI
            // layer can be hit.
            if (Physics.Raycast(ray, out hitInfo, mainCameraComponent.farClipPlane - mainCameraComponent.nearClipPlane, LayerMask.GetMask(new string[] { "UI" })))
            {
                // The world collider index maps the hit back to the GUI entity that registered
                // that collider.
                GUIEntity mapIconGUIEntity = Contexts.sharedInstance.gUI.GetEntityWithMapIconWorldCollider(hitInfo.collider);

                if (mapIconGUIEntity == null || !mapIconGUIEntity.hasMapIcon)
                {
                    // Moves on to the next camera without clearing the current hover.
                    continue;
                }
                //set previous map icon to false

                MapIcon mouseOverIcon = mapIconGUIEntity.mapIcon.value;

                // If the cursor is on the same icon as last frame, no new enter is sent.
                if (mouseOverIcon != currMouseOverMapIcon)
                {
                    UnSelectCurrMapIcon();

                    currMouseOverMapIcon = mouseOverIcon;
                    mouseOverIcon.OnPointerEnter(null);
                }

                // A hit ends the frame, so only the first camera with a hit counts.
                return;
            }
            else
            {
                // A miss clears the hover.
                UnSelectCurrMapIcon();
            }
        }
    }

    /// <summary>
    /// Sends exit to the hovered icon and forgets it; does nothing when no icon is hovered.
    /// </summary>
    void UnSelectCurrMapIcon()
    {
        if (currMouseOverMapIcon != null)
        {
            currMouseOverMapIcon.OnPointerExit(null);
            currMouseOverMapIcon = null;
        }
    }
}
